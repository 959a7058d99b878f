// Stand-in for the Unity engine's ray casts: Physics, Ray, RaycastHit, LayerMask and the colliders.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public static class LayerMask
    {
        private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Droppable" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                mask |= 1 << NameToLayer(layerName);
            }
            return mask;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class CircleCollider2D : Collider
    {
    }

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
