using UnityEngine;

//把使用相同材质的场景合成为一张材质渲染
public class StaticCombine : MonoBehaviour {
    private void Awake()
    {
        // Combining in Awake freezes the child meshes, so they must not move afterwards.
        StaticBatchingUtility.Combine(this.gameObject);
    }
    // Update is called once per frame
    void Update () {
		
	}
}
