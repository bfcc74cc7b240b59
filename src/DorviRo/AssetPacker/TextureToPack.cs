/*
 * Plain serializable data for packing: a file-and-id pair to pack, and records of each packed
 * texture's position, size and name, gathered in an array holder.
 */
namespace DorviRo.AssetPacker {
    [System.Serializable]
    public class TextureAssets {
        public TextureAsset[] assets;

        public TextureAssets(TextureAsset[] assets) {
            this.assets = assets;
        }
    }

    [System.Serializable]
    public class TextureAsset {
        public int x;
        public int y;
        public int width;
        public int height;
        public string name;
    }

    public class TextureToPack {
        public string file;
        public string id;

        public TextureToPack(string file, string id) {
            this.file = file;
            this.id = id;
        }
    }
}
