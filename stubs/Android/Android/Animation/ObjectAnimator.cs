// Stand-in for android.animation.ObjectAnimator: sets the target's property (by Java property name) to the end value.
using System;
using System.Reflection;

namespace Android.Animation
{
    public sealed class ObjectAnimator : ValueAnimator
    {
        private object _target;
        private string _propertyName;

        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values)
        {
            var animator = new ObjectAnimator { _target = target, _propertyName = propertyName };
            animator.SetFloatValues(values);
            return animator;
        }

        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values)
        {
            var animator = new ObjectAnimator { _target = target, _propertyName = propertyName };
            animator.SetIntValues(values);
            return animator;
        }

        public static ObjectAnimator OfObject(Java.Lang.Object target, string propertyName, ITypeEvaluator evaluator, params Java.Lang.Object[] values)
        {
            var animator = new ObjectAnimator { _target = target, _propertyName = propertyName };
            animator.SetObjectValues(values);
            return animator;
        }

        public string PropertyName
        {
            get { return _propertyName; }
        }

        public override void SetTarget(Java.Lang.Object target)
        {
            _target = target;
        }

        public new ObjectAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        protected override void ApplyEnd()
        {
            base.ApplyEnd();
            if (_target == null || _propertyName == null) return;
            var property = _target.GetType().GetProperty(_propertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
            var value = EndValue;
            if (property != null && property.CanWrite)
            {
                if (value is Java.Lang.Integer i) value = i.IntValue();
                property.SetValue(_target, Convert.ChangeType(value, property.PropertyType));
            }
        }
    }
}
