// Stand-in for the CreativeSpore RPG Map Editor package (eTileCollisionType), written from its callers in src/.
namespace CreativeSpore.RpgMapEditor
{
	/// <summary>
	/// The collision kind of a map cell.
	/// The callers read them so: the character movement (BaseCharacterController) passes NOT_COLLIDABLE and OVERLAY,
	/// the route guide's walk data (FieldScene.CreateMapWalkData) walks PASSABLE and OVERLAY; BLOCK stops both.
	/// </summary>
	public enum eTileCollisionType
	{
		NOT_COLLIDABLE,
		PASSABLE,
		OVERLAY,
		BLOCK,
	}
}
