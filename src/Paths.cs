/*
 * Moves target around the waypoints endlessly with a DOTween path.
 */
using UnityEngine;
using DG.Tweening;


    public class Paths : MonoBehaviour
    {
        public Transform target;
        public PathType pathType = PathType.CatmullRom;

        public Vector3[] waypoints = new Vector3[5] {
			new Vector3(4, 2, 6),
			new Vector3(8, 6, 14),   
			new Vector3(4, 6, 14),
			new Vector3(0, 6, 6),
			new Vector3(-3, 0, -0f),
		};

private void Start()
{
  // Four-second closed path, looking slightly ahead along it, at constant speed and repeating
  // forever (-1 loops).
  Tween t = target.DOPath(waypoints, 4, pathType, PathMode.Full3D).SetOptions(true).SetLookAt(0.001f);
     t.SetEase(Ease.Linear).SetLoops(-1);
}

}
