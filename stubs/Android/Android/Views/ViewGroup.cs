// Stand-in for android.view.ViewGroup: keeps its children in order; attach state follows the window.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public abstract class ViewGroup : View, IViewParent, IViewManager
    {
        private readonly List<View> _children = new List<View>();

        protected ViewGroup(Context context)
            : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public int ChildCount
        {
            get { return _children.Count; }
        }

        public View GetChildAt(int index)
        {
            return index >= 0 && index < _children.Count ? _children[index] : null;
        }

        public int IndexOfChild(View child)
        {
            return _children.IndexOf(child);
        }

        public bool ClipChildren { get; set; }

        public bool ClipToPadding { get; set; }

        public DescendantFocusability DescendantFocusability { get; set; }

        public Android.Animation.LayoutTransition LayoutTransition { get; set; }

        public bool MotionEventSplittingEnabled { get; set; }

        /// <summary>The parent's own kind of layout parameters for a child (as Android's generateLayoutParams does).</summary>
        protected virtual LayoutParams ConvertLayoutParams(LayoutParams p)
        {
            return p;
        }

        public virtual void AddView(View child)
        {
            AddView(child, -1, child.LayoutParameters);
        }

        public virtual void AddView(View child, int index)
        {
            AddView(child, index, child.LayoutParameters);
        }

        public virtual void AddView(View child, LayoutParams @params)
        {
            AddView(child, -1, @params);
        }

        public virtual void AddView(View child, int width, int height)
        {
            AddView(child, -1, new LayoutParams(width, height));
        }

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            if (@params != null) child.LayoutParameters = ConvertLayoutParams(@params);
            if (index < 0 || index > _children.Count) _children.Add(child);
            else _children.Insert(index, child);
            child.Parent = this;
            OnViewAdded(child);
            if (IsAttachedToWindow) child.DispatchAttached(true);
        }

        public virtual void RemoveView(View view)
        {
            int index = _children.IndexOf(view);
            if (index >= 0) RemoveViewAt(index);
        }

        public virtual void RemoveViewAt(int index)
        {
            var view = _children[index];
            _children.RemoveAt(index);
            view.Parent = null;
            if (view.IsAttachedToWindow) view.DispatchAttached(false);
            OnViewRemoved(view);
        }

        public void RemoveViewInLayout(View view)
        {
            RemoveView(view);
        }

        public virtual void RemoveAllViews()
        {
            while (_children.Count > 0) RemoveViewAt(_children.Count - 1);
        }

        public void RemoveAllViewsInLayout()
        {
            RemoveAllViews();
        }

        public void UpdateViewLayout(View view, LayoutParams @params)
        {
            view.LayoutParameters = @params;
        }

        public virtual void OnViewAdded(View child)
        {
        }

        public virtual void OnViewRemoved(View child)
        {
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return false;
        }

        public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept)
        {
        }

        public virtual bool ShouldDelayChildPressedState()
        {
            return false;
        }

        internal override void DispatchAttached(bool attached)
        {
            base.DispatchAttached(attached);
            foreach (var child in _children.ToArray()) child.DispatchAttached(attached);
        }

        protected internal override View FindViewTraversal(int id)
        {
            if (id == Id && id != NoId) return this;
            foreach (var child in _children.ToArray())
            {
                var found = child.FindViewTraversal(id);
                if (found != null) return found;
            }
            return null;
        }

        internal override View FindViewWithTagTraversal(Java.Lang.Object tag)
        {
            var self = base.FindViewWithTagTraversal(tag);
            if (self != null) return self;
            foreach (var child in _children.ToArray())
            {
                var found = child.FindViewWithTagTraversal(tag);
                if (found != null) return found;
            }
            return null;
        }

        public IReadOnlyList<View> Children
        {
            get { return _children.ToArray(); }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(Context c, IAttributeSet attrs)
            {
                var read = FromAttributes(attrs);
                Width = read.Width;
                Height = read.Height;
            }

            public LayoutParams(LayoutParams source)
            {
                Width = source.Width;
                Height = source.Height;
            }

            public int Width { get; set; }

            public int Height { get; set; }

            public static LayoutParams FromAttributes(IAttributeSet attrs)
            {
                if (attrs == null) return new LayoutParams(WrapContent, WrapContent);
                int width = StandIn.Android.LayoutAttributes.ParseSize(attrs.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "layout_width"), WrapContent);
                int height = StandIn.Android.LayoutAttributes.ParseSize(attrs.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "layout_height"), WrapContent);
                var result = new MarginLayoutParams(width, height);
                result.TopMargin = StandIn.Android.LayoutAttributes.ParseSize(attrs.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "layout_marginTop"), 0);
                result.BottomMargin = StandIn.Android.LayoutAttributes.ParseSize(attrs.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "layout_marginBottom"), 0);
                result.LeftMargin = StandIn.Android.LayoutAttributes.ParseSize(attrs.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "layout_marginLeft"), 0);
                result.RightMargin = StandIn.Android.LayoutAttributes.ParseSize(attrs.GetAttributeValue(StandIn.Android.LayoutAttributes.AndroidNamespace, "layout_marginRight"), 0);
                return result;
            }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height)
                : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source)
                : base(source)
            {
                if (source is MarginLayoutParams margins)
                {
                    LeftMargin = margins.LeftMargin;
                    TopMargin = margins.TopMargin;
                    RightMargin = margins.RightMargin;
                    BottomMargin = margins.BottomMargin;
                }
            }

            public MarginLayoutParams(Context c, IAttributeSet attrs)
                : base(c, attrs)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }
}
