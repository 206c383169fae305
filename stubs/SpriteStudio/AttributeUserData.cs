// Stand-in for the SpriteStudio 5 player for Unity (Library_SpriteStudio.Data.AttributeUserData), written from its callers in src/.
namespace Library_SpriteStudio.Data
{
	/// <summary>
	/// The value of a user data key of an animation: a number, a text, or both
	/// </summary>
	[System.Serializable]
	public class AttributeUserData
	{
		public bool IsNumber;
		public int Number;
		public bool IsText;
		public string Text;
	}
}
