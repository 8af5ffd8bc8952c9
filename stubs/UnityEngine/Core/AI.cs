// Stand-in for Unity's engine: navigation (no mesh is baked: the y = 0 plane is walkable) and scene management.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public sealed class NavMeshPath
    {
        Vector3[] c = new Vector3[0];
        public Vector3[] corners { get => (Vector3[])c.Clone(); internal set => c = value; }
    }

    public sealed class NavMeshData : Object { }

    public static class NavMesh
    {
        // The nearest point of the walkable plane, if it lies within maxDistance.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            var d = Mathf.Abs(sourcePosition.y);
            var ok = d <= maxDistance;
            hit = ok ? new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) }
                     : new NavMeshHit { position = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity) };
            return ok;
        }

        // On the open plane the path is the straight line between the two points.
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { new Vector3(sourcePosition.x, 0, sourcePosition.z), new Vector3(targetPosition.x, 0, targetPosition.z) };
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Only its namespace is named by the game (one unused using); the player here has a single scene.
    public static class SceneManager { }
}
