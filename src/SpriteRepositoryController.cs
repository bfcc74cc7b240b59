/// <summary>
/// Sprite lookup handed to the UI item builders.
/// </summary>
public class SpriteRepositoryController
{
}
