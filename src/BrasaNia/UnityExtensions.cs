/*
 * Extension helpers for Unity objects. They collect a GameObject with its descendants or their
 * components, fill a texture with one colour, average transform positions, search up the parent
 * chain for components, and remove the clone marker from instantiated names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BrasaNia
{
    public static class UnityExtensions
    {

        public static GameObject[] GetSelfAndChildrenRecursively(this GameObject gameObject)
        {
            var children = new List<GameObject>();

            // GetComponentsInChildren starts with the object itself and skips inactive children by
            // default.
            var foundedChildren = gameObject.GetComponentsInChildren<Transform>();
            foreach (var child in foundedChildren)
                children.Add(child.gameObject);

            return children.ToArray();
        }

        public static T[] GetComponentsRecursively<T>(this GameObject gameObject) where T : Component
        {
            var components = new List<T>();

            // The object's own components come first.
            var foundedComponents = gameObject.GetComponentsInChildren<T>();
            foreach (var foundedComponent in foundedComponents)
                components.Add(foundedComponent);

            return components.ToArray();
        }

        //Textures
        public static void SetPixels(this Texture2D texture, Color color)
        {
            // This is one SetPixel call per pixel, with i as x and j as y; a 256×256 texture takes
            // 65,536 calls.
            for (var i = 0; i < texture.width; i++)
            {
                for (var j = 0; j < texture.height; j++)
                {
                    //SetPixels doesn't work on UIImage_Alpha8
                    texture.SetPixel(i, j, color);
                }
            }
            // Apply uploads the changed pixels to the GPU; without it the texture renders
            // unchanged.
            texture.Apply();
        }

        public static Vector3 CenterPoint(this IEnumerable<Transform> transforms)
        {
            var sum = new Vector3(0, 0, 0);
            float count = 0;

            //The inefficient and straight forward way of getting a center :)
            foreach (var t in transforms)
            {
                sum += t.position;
                count++;
            }
            // Positions (0,0,0) and (2,4,0) give (1,2,0). An empty sequence divides by zero and
            // yields NaN components.
            return sum / count;
        }

        /// <summary>
        /// The search walks up from the parent, or from this transform when includeMySelf is set,
        /// and returns the nearest T, or null if none is found.
        /// </summary>
        public static T GetComponentInParentRecursive<T>(this Transform transform, bool includeMySelf = false) where T : Component
        {
            T componentToReturn = null;

            // The lambda writes the captured local, so whatever the last test found is what the
            // method returns.
            Func<Transform, bool> getComponent = target =>
             {
                 componentToReturn = target.GetComponent<T>();
                 return componentToReturn != null;
             };

            var currentParent = transform.parent;

            if (includeMySelf && getComponent(transform))
                return componentToReturn;

            while (currentParent != null)
            {
                if (getComponent(currentParent))
                {
                    break;
                }

                currentParent = currentParent.parent;
            }
            return componentToReturn;
        }

        public static T[] GetComponentsInParentRecursive<T>(this Transform transform, bool includeMySelf = false) where T : Component
        {
            var componentsToReturn = new List<T>();

            // Every T on each level is collected, nearest level first, with this transform's own
            // components first when includeMySelf is set.
            Action<Transform> getComponent = target =>
                  {
                      var foundComponents = target.GetComponents<T>();
                      foreach (var foundComponent in foundComponents)
                          componentsToReturn.Add(foundComponent);
                  };
            var currentParent = transform.parent;

            if (includeMySelf)
                getComponent(transform);

            while (currentParent != null)
            {
                getComponent(currentParent);
                currentParent = currentParent.parent;
            }
            return componentsToReturn.ToArray();
        }

        public static void RemoveClonePrefixFromName(this GameObject gameObject)
        {
            // Instantiate appends "(Clone)"; Replace removes every occurrence anywhere in the
            // name.
            gameObject.name = gameObject.name.Replace("(Clone)", "");
        }
    }
}
