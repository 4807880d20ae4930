// Stand-in for OnlineMapsBuildingBuiltIn (Online Maps asset): a building object made from the map's own building data.
public class OnlineMapsBuildingBuiltIn : OnlineMapsBuildingBase
{
}
