/*
 * At start, copies the four Inspector-set amounts into one ResourcesAmount and passes it once to
 * Player.I.AddResources, with null as the second argument.
 */
using UnityEngine;
using TimeManagerEngine;

public class AddResouces : MonoBehaviour 
{
    public int food;
    public int wood;
    public int gem;
    public int stone;

	void Start () 
    {
        ResourcesAmount addRes = new ResourcesAmount();
        addRes.food = food;
        addRes.wood = wood;
        addRes.gem = gem;
        addRes.stone = stone;

		Player.I.AddResources (addRes, null);
	}
	

}
