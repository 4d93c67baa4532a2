/*
 * Draws a sine wave across the view, as a stroked line when wave_thickness is set or as a filled
 * shape otherwise, and scrolls it left in an endless loop. The view measures one extra wavelength
 * of width, and the motion animator shifts translationX by exactly that amount before restarting,
 * so each cycle lines up with the last. Amplitude drives ScaleY toward the bottom edge and, for
 * stroked waves, thickens the line at low volume. Speed ramps the loop duration through the
 * exported setWaveSpeed setter. Pause and Resume hold and restart the running animators.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using GarvaTo.Droid.Extensions;
using GarvaTo.Features.Utilities.Logging;
using Java.Interop;
using Java.Lang;
using String = System.String;

namespace GarvaTo.Droid.UIControls
{
    public class WavyLineView : View
    {
        /// <summary>
        /// Lower bound for Amplitude and the starting ScaleY, so the wave never flattens fully.
        /// </summary>
        private const float MinAmplitude = 0.1f;
        private const int DefaultSpeed = 500;
        private const long VolumeChangePeriod = 500;
        /// <summary>
        /// Horizontal spacing in pixels between the points of the drawn wave.
        /// </summary>
        private const int DrawStepSize = 16;

        private float _amplitude = MinAmplitude;
        private Color _color;
        /// <summary>
        /// Phase in radians added to the sine, which shifts the wave sideways.
        /// </summary>
        private float _offset;
        /// <summary>
        /// Thickness from the attribute: 0 selects the filled style, and a positive value selects
        /// the stroked style and is the base for thickness changes.
        /// </summary>
        private int _initialWaveThickness;
        private int _wavethickness;
        private int _speed;
        /// <summary>
        /// Wavelength as a multiple of the measured width; 1.0 makes one period as wide as the
        /// width the view is given.
        /// </summary>
        private float _wavelength;
        private int _volumeChangeDelay;
        private int _volumeChangePeriod;
        private Path _sinePath;
        private int _waveWidth;
        private bool _isPaused;
        private ObjectAnimator _motionAnimation;
        private Animator _strokeAnimation;

        public WavyLineView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            ExtractAttributes(context, attrs);
        }

        public WavyLineView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            ExtractAttributes(context, attrs);
        }

        private void ExtractAttributes(Context context, IAttributeSet attrs)
        {
            var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.WaveView);
            try
            {
                _offset = a.GetFloat(Resource.Styleable.WaveView_wave_offset, 0);
                _color = a.GetColor(Resource.Styleable.WaveView_wave_color, (int)Color.White);
                _speed = a.GetInteger(Resource.Styleable.WaveView_wave_speed, DefaultSpeed);
                _wavelength = a.GetFloat(Resource.Styleable.WaveView_wave_length, 1.0f);
                _volumeChangeDelay = a.GetInt(Resource.Styleable.WaveView_wave_volume_change_delay, 0);
                _volumeChangePeriod = a.GetInt(Resource.Styleable.WaveView_wave_volume_change_period, DefaultSpeed);
                _initialWaveThickness = a.GetDimensionPixelSize(Resource.Styleable.WaveView_wave_thickness, 0);
                if (_initialWaveThickness > 0) _wavethickness = _initialWaveThickness;                
            }
            finally 
            {
                a.Recycle();
            }

            // The wave starts squashed to the minimum amplitude.
            ScaleY = MinAmplitude;
        }
        
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
         
            // The path is built once on the first draw and reused afterwards.
            if (_sinePath == null)
            {
                _sinePath = DrawPath();
            }

            if (_initialWaveThickness > 0)
            {
                var sinePaint = new Paint();
                sinePaint.SetStyle(Paint.Style.Stroke);
                sinePaint.Color = _color;
                sinePaint.StrokeWidth = _wavethickness;
                sinePaint.AntiAlias = true;
                canvas.DrawPath(_sinePath, sinePaint);
            }
            else
            {
                var fillPaint = new Paint();
                fillPaint.Color = _color;
                fillPaint.SetStyle(Paint.Style.Fill);
                fillPaint.AntiAlias = true;
                canvas.DrawPath(_sinePath, fillPaint);
            }

            // The pivot sits at the bottom, so ScaleY changes shrink or grow the wave toward the
            // bottom edge.
            PivotY = MeasuredHeight;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // Example: a measured width of 400 with wavelength 1.0 gives a wave width of 400 and a
            // measured width of 800, leaving a full period to scroll in.
            _waveWidth = (int)(MeasuredWidth * _wavelength);
            SetMeasuredDimension(MeasuredWidth + _waveWidth, MeasuredHeight);
        }

        private Path DrawPath()
        {
            var path = new Path();
            // Half the height, using integer division, serves as both amplitude and midline, so
            // the sine spans the full height.
            var amplitude = Height / 2;
            var bottom = ((float) Height);

            // One full sine period spans _waveWidth pixels, matching the distance the motion
            // animator translates.
            var radiansPerPixel = 2 * System.Math.PI / _waveWidth;
            var midline = amplitude;

            float y = bottom - midline;
            path.MoveTo(0, y);
            // Steps one DrawStepSize past the right edge so the last segment reaches the edge.
            for (float x = 0; x <= Width + DrawStepSize; x += DrawStepSize)
            {
                y = (float) (amplitude * System.Math.Sin(x * radiansPerPixel + _offset) + midline);
                path.LineTo(x, y);
            }

            // Unfilled styles need the outline to closed and have the fill space cut out
            if (_initialWaveThickness == 0)
            {
                path.LineTo(Width + DrawStepSize, Height);
                path.LineTo(0, Height);
                path.LineTo(0, bottom - midline);
                path.SetFillType(Path.FillType.EvenOdd);
            }

            return path;
        }

        

        /// <summary>
        /// The thickness of the wave (not used if wave_thickness isn't specified in the view definition)
        /// </summary>
        [Export("setWaveThickness")]
        public void SetWaveThickness(int value)
        {
            // ObjectAnimator animations of "WaveThickness" reach this on every frame through the
            // exported Java setter name.
            _wavethickness = value;
            PostInvalidate();
        }

        /// <summary>
        /// The speed in ms that a wave takes to cross the screen
        /// </summary>
        [Export("setWaveSpeed")]
        public void SetWaveSpeed(int value)
        {
            // Called on every frame by the Speed ramp; it changes the duration of the running
            // motion animator.
            _speed = value;
            _motionAnimation.SetDuration(_speed);
        }

        public float Amplitude
        {
            get { return _amplitude; }
            set
            {
                // Any nonzero value uses the fixed 500 ms period; only 0 uses the
                // wave_volume_change_period attribute.
                var volumeChangePeriod = _volumeChangePeriod;
                if (value != 0)
                {
                    volumeChangePeriod = (int)VolumeChangePeriod;
                }

                if (_strokeAnimation != null)
                {
                    // A pending thickness animation is stopped before a new target is set.
                    _strokeAnimation.Cancel();
                    ClearAnimation();
                }
                
                // Clamped to [0.1, 1], so 0 becomes 0.1 and 1.4 becomes 1.
                _amplitude = System.Math.Min(System.Math.Max(value, MinAmplitude), 1);

                // Lets not animate if we're on pause (ie the app is going to the background)
                if (_isPaused) return;

                AnimateAmplitude(volumeChangePeriod);
            }
        }

        public int Speed
        {
            get { return _speed; }
            set
            {
                var startSpeed = _speed;
                var endSpeed = _speed;
        
                // Values strictly between 50 and 200 map to 60000 / value ms per loop, so 120
                // gives 500 ms; anything else uses 500. The change ramps linearly over 5 s from
                // the current speed.
                if (value > 50 && value < 200)
                {
                    endSpeed = 60000 / value;
                }
                else
                {
                    endSpeed = DefaultSpeed;
                }

                if (_motionAnimation != null)
                {
                    var replace = ObjectAnimator.OfInt(this, "WaveSpeed", startSpeed, endSpeed).SetDuration(5000);
                    replace.SetInterpolator(new LinearInterpolator());
                    replace.Start();
                }
            }
        }

        private void AnimateAmplitude(long changePeriod)
        {
            Animate().WithLayer().ScaleY(_amplitude)
                .SetDuration(changePeriod).SetStartDelay(_volumeChangeDelay).Start();

            if (_initialWaveThickness > 0)
            {
                // Above amplitude 0.5 the base thickness is kept; below it, thickness grows as
                // amplitude falls, so base 4 at amplitude 0.1 gives 4 + 16 × 0.5 = 12.
                var waveThickness = (int)System.Math.Round(_amplitude > 0.5f ? _initialWaveThickness : _initialWaveThickness + _initialWaveThickness * 4 * (0.6 - _amplitude));
                // Skips the animation when the rounded target equals the current thickness.
                if (System.Math.Abs(waveThickness - _wavethickness) > 0.5)
                {
                    _strokeAnimation = ObjectAnimator.OfInt(this, "WaveThickness", _wavethickness, waveThickness).SetDuration(VolumeChangePeriod);
                    _strokeAnimation.SetInterpolator(new AccelerateInterpolator());
                    _strokeAnimation.Start();
                }
            }
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);

            // Runs on every layout pass and builds a new motion animator each time; StartMoving
            // cancels the one it replaces.
            StartMoving();
        }

        private void StartMoving()
        {
            _motionAnimation?.Cancel();
            // Moves left by exactly one wave width, then restarts at 0. This looks continuous
            // because the sine repeats every _waveWidth pixels.
            _motionAnimation = ObjectAnimator.OfFloat(this, "translationX", 0, -_waveWidth);
            _motionAnimation.SetDuration(_speed);
            _motionAnimation.RepeatMode = ValueAnimatorRepeatMode.Restart;
            _motionAnimation.RepeatCount = ObjectAnimator.Infinite;

            _motionAnimation.SetInterpolator(new LinearInterpolator());
            _motionAnimation.Start();
        }

        public void Pause()
        {
            _isPaused = true;
            if (_motionAnimation != null)
            {
                _motionAnimation.SafePause();
            }

            if (_strokeAnimation != null)
            {
                _strokeAnimation.SafePause();
            }
        }

        public void Resume()
        {
            _isPaused = false;
            // A zero period snaps ScaleY to the amplitude stored while paused.
            AnimateAmplitude(0);

            if (_motionAnimation != null)
            {
                _motionAnimation.SafeResume();
            }

            if (_strokeAnimation != null)
            {
                _strokeAnimation.SafeResume();
            }
        }
    }
}
