using UnityEngine;
using TimeManagerEngine;

namespace DDay
{
	/// <summary>
	/// Start and Update are empty, so this component currently does nothing.
	/// </summary>
	public class DDTRexBoss : MonoBehaviour {

		// Use this for initialization
		void Start () {
	
		}
	
		// Update is called once per frame
		void Update () {
	
		}
	}	
}
