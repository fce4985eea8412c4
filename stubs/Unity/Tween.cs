// Stand-in for DOTween (DG.Tweening): DOTween.To moves a long value linearly over the given seconds
// as the engine's frames pass, calling the setter every frame and ending exactly on the end value.
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public abstract class Tween { internal Tween() { } }

    public sealed class Tweener : Tween
    {
        internal DOSetter<long> setter;
        internal long start, end;
        internal float duration, elapsed;

        internal bool Step(float dt)
        {
            elapsed += dt;
            float f = duration <= 0 || elapsed >= duration ? 1 : elapsed / duration;
            setter(f >= 1 ? end : start + (long)((end - start) * (double)f));
            return f < 1;
        }
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
        {
            var t = new Tweener { setter = setter, start = getter(), end = endValue, duration = duration };
            UnityEngine.Engine.tweens.Add(t);
            return t;
        }
    }
}
