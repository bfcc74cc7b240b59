// Stand-in for the engine's UI Image (the engine is not here): holds its sprite, fill amount and colour; nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }

		/// <summary>
		/// The filled part of the image, 0 to 1 (1, full, to begin with).
		/// </summary>
		public float fillAmount
		{
			get { return m_fillAmount; }
			set { m_fillAmount = System.Math.Clamp(value, 0f, 1f); }
		}

		public Color color { get; set; } = Color.white;

		private float m_fillAmount = 1f;
	}
}
