/*
 * An enum of two scene values, MetaMap and SecondaryMetaMap.
 */
namespace UI
{
	public enum CurrentScene
	{
		MetaMap,
		SecondaryMetaMap
	}
}
