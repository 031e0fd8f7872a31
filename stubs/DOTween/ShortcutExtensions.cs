// Stand-in for DOTween (DG.Tweening): the shortcut tweens (DOFade, DOScale, DOLocalMove, ...) and DOKill that the game calls.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener To(object target, float duration, Func<Action<float>> startup) =>
            DOTween.Add(new Tweener(target, duration, startup));

        // Unclamped, so overshooting eases (OutBack) overshoot.
        static float L(float a, float b, float t) => a + (b - a) * t;
        static Vector3 L(Vector3 a, Vector3 b, float t) => new Vector3(L(a.x, b.x, t), L(a.y, b.y, t), L(a.z, b.z, t));

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static Tweener DOFade(this Graphic g, float endValue, float duration) => To(g, duration, () =>
        {
            float a0 = g.color.a;
            return t => { var c = g.color; c.a = L(a0, endValue, t); g.color = c; };
        });

        public static Tweener DOColor(this Graphic g, Color endValue, float duration) => To(g, duration, () =>
        {
            var c0 = g.color;
            return t => g.color = new Color(L(c0.r, endValue.r, t), L(c0.g, endValue.g, t), L(c0.b, endValue.b, t), L(c0.a, endValue.a, t));
        });

        public static Tweener DOFillAmount(this Image image, float endValue, float duration) => To(image, duration, () =>
        {
            float f0 = image.fillAmount;
            return t => image.fillAmount = L(f0, endValue, t);
        });

        public static Tweener DOFade(this CanvasGroup cg, float endValue, float duration) => To(cg, duration, () =>
        {
            float a0 = cg.alpha;
            return t => cg.alpha = L(a0, endValue, t);
        });

        public static Tweener DOScale(this Transform tr, float endValue, float duration) =>
            tr.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScale(this Transform tr, Vector3 endValue, float duration) => To(tr, duration, () =>
        {
            var s0 = tr.localScale;
            return t => tr.localScale = L(s0, endValue, t);
        });

        public static Tweener DOLocalMove(this Transform tr, Vector3 endValue, float duration) => To(tr, duration, () =>
        {
            var p0 = tr.localPosition;
            return t => tr.localPosition = L(p0, endValue, t);
        });

        public static Tweener DOLocalMoveX(this Transform tr, float endValue, float duration) => To(tr, duration, () =>
        {
            float x0 = tr.localPosition.x;
            return t => { var p = tr.localPosition; tr.localPosition = new Vector3(L(x0, endValue, t), p.y, p.z); };
        });

        public static Tweener DOLocalMoveY(this Transform tr, float endValue, float duration) => To(tr, duration, () =>
        {
            float y0 = tr.localPosition.y;
            return t => { var p = tr.localPosition; tr.localPosition = new Vector3(p.x, L(y0, endValue, t), p.z); };
        });

        // Turns each axis the short way round, as DOTween's default RotateMode.Fast does, and ends on endValue.
        public static Tweener DOLocalRotate(this Transform tr, Vector3 endValue, float duration) => To(tr, duration, () =>
        {
            var r = tr.localEulerAngles;
            var r0 = new Vector3(endValue.x - Turn(r.x, endValue.x), endValue.y - Turn(r.y, endValue.y), endValue.z - Turn(r.z, endValue.z));
            return t => tr.localEulerAngles = L(r0, endValue, t);
        });

        static float Turn(float from, float to) => ((to - from) % 360 + 540) % 360 - 180;

        // Runs from the current local position through the points in order, at even speed along the chords,
        // and ends exactly on the last point.
        public static Tweener DOLocalPath(this Transform tr, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D) => To(tr, duration, () =>
        {
            var pts = new Vector3[path.Length + 1];
            pts[0] = tr.localPosition;
            Array.Copy(path, 0, pts, 1, path.Length);
            var along = new float[pts.Length];
            for (int i = 1; i < pts.Length; i++)
            {
                float dx = pts[i].x - pts[i - 1].x, dy = pts[i].y - pts[i - 1].y, dz = pts[i].z - pts[i - 1].z;
                along[i] = along[i - 1] + (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
            }
            // pathMode is never read in this stub. In DOTween it only sets how the path is
            // oriented for look-ahead, not where the transform goes.
            return t => tr.localPosition = PathPoint(pts, along, pathType, t);
        });

        static Vector3 PathPoint(Vector3[] pts, float[] along, PathType type, float t)
        {
            int n = pts.Length - 1;
            if (n == 0 || t >= 1 || along[n] <= 0) return pts[n];
            if (t < 0) t = 0;
            float d = t * along[n];
            int i = 0;
            while (i < n - 1 && along[i + 1] < d) i++;
            // Time is shared out by straight chord length, so on a CatmullRom path the speed along
            // the curve varies. DOTween instead measures the curve itself to keep the speed even.
            float seg = along[i + 1] - along[i], u = seg > 0 ? (d - along[i]) / seg : 1;
            if (type == PathType.Linear) return L(pts[i], pts[i + 1], u);
            // Catmull-Rom through the points; the ends are extended by mirroring their neighbours.
            Vector3 p1 = pts[i], p2 = pts[i + 1];
            Vector3 p0 = i > 0 ? pts[i - 1] : L(p2, p1, 2);
            Vector3 p3 = i + 2 <= n ? pts[i + 2] : L(p1, p2, 2);
            return new Vector3(CatmullRom(p0.x, p1.x, p2.x, p3.x, u), CatmullRom(p0.y, p1.y, p2.y, p3.y, u), CatmullRom(p0.z, p1.z, p2.z, p3.z, u));
        }

        static float CatmullRom(float p0, float p1, float p2, float p3, float u) =>
            0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u * u + (3 * p1 - p0 - 3 * p2 + p3) * u * u * u);
    }
}
