// Stand-ins for the asset packages the scripts use: CnControls (touch stick and buttons),
// CompleteProject (the extra enemy spawners) and UnitySampleAssets (the first-person controller).
// Not those packages: only the members the scripts call.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        internal static Dictionary<string, float> values = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => values.TryGetValue(axisName, out float v) ? v : 0;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0;

        // The touch stick's and fire button's part: the host holds an axis or button at a value.
        public static void SetAxis(string axisName, float value) => values[axisName] = value;
    }
}

namespace CompleteProject
{
    public class EnemyManager : MonoBehaviour { }
}

namespace UnitySampleAssets.Characters.FirstPerson
{
    public class ModifyFirstPersonController : MonoBehaviour { }
}
