// Stands in for Unity's NavMeshAgent: no navmesh; each frame the agent walks its transform in a straight
// line toward the destination at `speed`, facing where it goes; on arrival hasPath turns false
// (destination stays).

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        public bool hasPath { get; private set; }
        Vector3? target;

        public Vector3 destination { get => target ?? transform.position; set => SetDestination(value); }

        public bool SetDestination(Vector3 target) { this.target = target; hasPath = true; return true; }
        public void ResetPath() { hasPath = false; }
        public void Stop() => isStopped = true;
        public void Resume() => isStopped = false;

        internal override void EngineUpdate(float dt)
        {
            if (!hasPath || isStopped) return;
            Vector3 pos = transform.position, goal = destination, to = goal - pos;
            if (to.magnitude <= Mathf.Max(stoppingDistance, 1e-4f)) { ResetPath(); return; }
            if (to.x != 0f || to.z != 0f) transform.LookAt(new Vector3(goal.x, pos.y, goal.z));
            transform.position = Vector3.MoveTowards(pos, goal, speed * dt);
        }
    }
}
