// Replacement for the HOTween tween library (namespaces Holoville.HOTween.Plugins and .Plugins.Core):
// plug-ins that tween one axis of a Vector3.
namespace Holoville.HOTween.Plugins.Core
{
	public abstract class ABSTweenPlugin
	{
		internal int axis;
		internal float value;
	}
}

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3X : Core.ABSTweenPlugin
	{
		public PlugVector3X(float endValue) { value = endValue; }
	}

	public class PlugVector3Y : Core.ABSTweenPlugin
	{
		public PlugVector3Y(float endValue) { axis = 1; value = endValue; }
	}

	public class PlugVector3Z : Core.ABSTweenPlugin
	{
		public PlugVector3Z(float endValue) { axis = 2; value = endValue; }
	}
}
