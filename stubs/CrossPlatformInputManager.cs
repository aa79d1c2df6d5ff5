// Stand-in for Standard Assets' CrossPlatformInputManager: not Unity's, only the members FenneVel's scripts
// call. It keeps the registered virtual axes by name.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

		public static bool AxisExists(string name)
		{
			return axes.ContainsKey(name);
		}

		public static void RegisterVirtualAxis(VirtualAxis axis)
		{
			axes.Add(axis.name, axis);
		}

		public static VirtualAxis VirtualAxisReference(string name)
		{
			return axes[name];
		}

		public class VirtualAxis
		{
			public string name;
			private float value;

			public VirtualAxis(string name)
			{
				this.name = name;
			}

			public float GetValue
			{
				get { return value; }
			}

			public void Update(float value)
			{
				this.value = value;
			}

			public void Remove()
			{
				axes.Remove(name);
			}
		}
	}
}
