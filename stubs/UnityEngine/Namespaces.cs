// Stand-in for the Unity engine: UI, events, scenes, tilemaps and the splash screen.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    // The host presses it with onClick.Invoke().
    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Text : Behaviour
    {
        public string text;
    }

    // onValueChanged fires when the value changes.
    public class Slider : Behaviour
    {
        private float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return current; }
            set
            {
                if (current != value)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Toggle : Behaviour
    {
        private bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public bool isLoaded { get; internal set; }
    }

    // A load takes effect at the start of the next frame.
    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.ActiveScene };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadScene(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : Object
    {
    }

    // 1x1 cells counted from the object's position.
    public class Tilemap : Behaviour
    {
        [System.NonSerialized] private Dictionary<(int, int, int), TileBase> tiles = new Dictionary<(int, int, int), TileBase>();

        public int tileCount { get { return tiles.Count; } }

        public Vector3Int WorldToCell(Vector3 p)
        {
            Vector3 local = p - transform.position;
            return new Vector3Int((int)System.Math.Floor(local.x), (int)System.Math.Floor(local.y), (int)System.Math.Floor(local.z));
        }

        public Vector3 CellToWorld(Vector3Int cell)
        {
            return transform.position + cell;
        }

        public TileBase GetTile(Vector3Int cell)
        {
            return tiles.TryGetValue((cell.x, cell.y, cell.z), out TileBase tile) ? tile : null;
        }

        public void SetTile(Vector3Int cell, TileBase tile)
        {
            if (tile == null)
            {
                tiles.Remove((cell.x, cell.y, cell.z));
            }
            else
            {
                tiles[(cell.x, cell.y, cell.z)] = tile;
            }
        }
    }
}

namespace UnityEngine.Rendering
{
    public static class SplashScreen
    {
        // About 2 s of game time from the start.
        public static bool isFinished { get { return Engine.RealTime >= 2; } }
    }
}
