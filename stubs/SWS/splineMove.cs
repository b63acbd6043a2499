// Stand-in for SWS.splineMove, an outside waypoint mover: StartMove walks its object through the
// points in order at `speed` units per second. Only what the game's scripts call is here.
using System.Collections;
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Transform[] points;
        public float speed = 1f;

        public void StartMove()
        {
            StopAllCoroutines();
            StartCoroutine(Move());
        }

        IEnumerator Move()
        {
            foreach (Transform point in points)
            {
                while (transform.position != point.position)
                {
                    transform.position = Vector3.MoveTowards(transform.position, point.position, speed * Time.deltaTime);
                    yield return null;
                }
            }
        }
    }
}
