// A small working replacement for DOTween's DOAnchorPos and OnComplete (no registry serves DOTween):
// the tween moves anchoredPosition linearly over the frames of its duration, then calls back.
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        internal TweenCallback onComplete;

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            var tweener = new Tweener();
            Engine.Run(Move(target, endValue, duration, tweener));
            return tweener;
        }

        static IEnumerator Move(RectTransform target, Vector2 endValue, float duration, Tweener tweener)
        {
            Vector2 start = target.anchoredPosition;
            float elapsed = 0;
            do
            {
                yield return null;
                elapsed += Time.deltaTime;
                target.anchoredPosition = Vector2.Lerp(start, endValue, elapsed / duration);
            }
            while (elapsed < duration);
            tweener.onComplete?.Invoke();
        }
    }
}
