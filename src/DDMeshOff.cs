using UnityEngine;

public class DDMeshOff : MonoBehaviour {

	// Use this for initialization
	void Start () {
        this.gameObject.GetComponent<MeshCollider>().enabled = false;
	}

}
