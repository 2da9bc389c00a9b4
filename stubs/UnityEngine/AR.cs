// Stand-in for Unity's AR Foundation (not its code): the device sees the marker cards laid on the table and reports them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.XR.ARSubsystems;

namespace UnityEngine.XR.ARSubsystems
{
    public enum TrackingState { None, Limited, Tracking }

    public struct XRReferenceImage
    {
        public string name;
    }
}

namespace UnityEngine.XR.ARFoundation
{
    public class ARTrackedImagesChangedEventArgs
    {
        public readonly List<ARTrackedImage> added = new List<ARTrackedImage>();
        public readonly List<ARTrackedImage> updated = new List<ARTrackedImage>();
        public readonly List<ARTrackedImage> removed = new List<ARTrackedImage>();
    }

    public class ARTrackedImage : MonoBehaviour
    {
        public XRReferenceImage referenceImage;
        public TrackingState trackingState;
    }

    // While the XR loader is initialised, each frame: added the first time it sees a card, updated after, removed once taken away.
    public class ARTrackedImageManager : MonoBehaviour
    {
        // The cards on the table belong to the world, not the scene: name, world position, state.
        public static readonly Dictionary<string, (Vector3 position, TrackingState state)> table = new Dictionary<string, (Vector3, TrackingState)>();
        internal readonly Dictionary<string, ARTrackedImage> seen = new Dictionary<string, ARTrackedImage>();

        public event Action<ARTrackedImagesChangedEventArgs> trackedImagesChanged;

        internal void Report()
        {
            var args = new ARTrackedImagesChangedEventArgs();
            foreach (var card in table)
            {
                if (!seen.TryGetValue(card.Key, out var image))
                {
                    var go = new GameObject(card.Key);
                    Engine.RemoveFromScene(go);
                    seen[card.Key] = image = go.AddComponent<ARTrackedImage>();
                    image.referenceImage.name = card.Key;
                    args.added.Add(image);
                }
                else
                    args.updated.Add(image);
                image.transform.position = card.Value.position;
                image.trackingState = card.Value.state;
            }
            foreach (var name in seen.Keys.Except(table.Keys).ToArray())
            {
                args.removed.Add(seen[name]);
                seen.Remove(name);
            }
            if (args.added.Count + args.updated.Count + args.removed.Count > 0)
                Engine.Run(() => trackedImagesChanged?.Invoke(args));
        }
    }

    public class ARSession : MonoBehaviour
    {
        // Makes the device forget the cards it has seen.
        public void Reset()
        {
            foreach (var manager in Object.FindObjectsOfType<ARTrackedImageManager>())
                manager.seen.Clear();
        }
    }

    public static class LoaderUtility
    {
        internal static bool initialized;

        public static void Initialize() => initialized = true;

        public static void Deinitialize() => initialized = false;
    }
}
