// Stand-in for the Unity engine's Physics.
using System;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>
        /// The nearest enabled sphere of an active object on a layer in the mask.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (GameObject go in Engine.Objects)
            {
                SphereCollider sphere = go.GetComponent<SphereCollider>();
                if (sphere == null || !sphere.enabled || !go.activeInHierarchy || (layerMask & 1 << go.layer) == 0)
                {
                    continue;
                }
                Vector3 toCentre = go.transform.position - ray.origin;
                // The direction is taken to be unit length: Unity's Ray normalises it, but nothing
                // here does, so a longer direction skews the distances.
                float along = Vector3.Dot(toCentre, ray.direction);
                float apart = Vector3.Dot(toCentre, toCentre) - along * along;
                if (apart > sphere.radius * sphere.radius)
                {
                    continue;
                }
                float distance = along - (float)Math.Sqrt(sphere.radius * sphere.radius - apart);
                if (distance >= 0 && distance <= maxDistance && (!found || distance < hitInfo.distance))
                {
                    found = true;
                    hitInfo.transform = go.transform;
                    hitInfo.distance = distance;
                }
            }
            return found;
        }
    }
}
