/*
 * Draws editor gizmos for a waypoint path made of this object's children, in order. A child with
 * more than one child of its own is a branch: each of its children is a lane whose points are
 * drawn as a chain. The previous waypoint is joined to the first point of each lane, and the last
 * point of each lane to the next waypoint. Plain waypoints are joined directly and marked with
 * 0.3-radius spheres.
 */
using UnityEngine;

public class PathScript : MonoBehaviour {
    private Color rayColor = Color.white;
    private System.Array path;
	void OnDrawGizmos()
	{
		Gizmos.color = rayColor;
		Transform[] pathTransforms = new Transform[transform.childCount];
		int Count = 0;
		foreach (Transform t in transform) {
			pathTransforms [Count] = t;
			Count++;
		}
		
		for (int i = 0; i < pathTransforms.Length; i++) {
			if(i > 0){				
			if(pathTransforms[i].childCount > 1){
					for(int j = 0 ; j < pathTransforms[i].childCount; j++){
						Gizmos.DrawLine(pathTransforms[i-1].position, pathTransforms[i].GetChild(j).GetChild(0).position );
						Gizmos.DrawWireSphere(pathTransforms [i].GetChild(j).GetChild(0).position, 0.3f);
						for(int k = 1 ; k < pathTransforms[i].GetChild(j).childCount; k ++){
							Gizmos.DrawLine(pathTransforms[i].GetChild(j).GetChild(k-1).position , pathTransforms[i].GetChild(j).GetChild(k).position);						
						}
					}				
				}                
				else if(pathTransforms[i-1].childCount >1){
					for(int j = 0; j < pathTransforms[i-1].childCount; j ++){
						int count = pathTransforms[i-1].GetChild(j).childCount;
						Gizmos.DrawLine(pathTransforms[i-1].GetChild(j).GetChild(count-1).position,pathTransforms[i].position );
					}
				}
				else{
                Gizmos.DrawLine(pathTransforms[i-1].position, pathTransforms[i].position);
                Gizmos.DrawWireSphere(pathTransforms [i].position, 0.3f);
				}
            }
        }
    }
}
