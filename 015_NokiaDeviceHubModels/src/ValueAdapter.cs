/*
 * Holds a keyed value that can be linked to a second adapter so that writing one copies the value
 * to the other. Setting Pair links both adapters to each other. A Value write that differs from
 * the partner's marks this side not ready, pushes the value through the partner's SetValue, which
 * stores it and runs the partner's valueChanged callback, then calls OnValueSetToPair and becomes
 * ready again. While not ready, further Value writes are ignored.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using System;
using Nokia.DeviceHub.Models.Implementation;

namespace Nokia.DeviceHub.Models
{
    public class ValueAdapter<T> : DHObject
    {
        private bool isReady;
        private T val;
        private ValueAdapter<T> pair;
        private string key;
        /// <summary>
        /// Invoked only when a value arrives from the partner, not on direct writes to this
        /// adapter.
        /// </summary>
        private Func<T, Task> valueChanged;

        public ValueAdapter(string key, Func<T, Task> valueChanged)
        {
            this.isReady = true;
            this.key = key;
            this.valueChanged = valueChanged;
        }

        public string Key
        {
            get
            {
                return this.key;
            }
        }

        public bool IsReady
        {
            get
            {
                return this.isReady;
            }
            private set
            {
                this.SetProperty(ref this.isReady, value);
            }
        }

        public T Value
        {
            get
            {
                return this.val;
            }
            set
            {
                if (!IsReady)
                {
                    return;
                }

                this.SetProperty(ref this.val, value);
                // After a push the partner holds the same value, so its own setter finds them
                // equal and does not push back. Example: A holds 5 and B holds 3; setting A to 7
                // sends 7 to B, which sees A's 7 and stops.
                if (this.pair != null && !object.Equals(this.val, pair.Value))
                {
                    SetValueToPair(this.val);
                }
            }
        }

        public bool IsPaired
        {
            get
            {
                return this.pair != null;
            }
        }

        public ValueAdapter<T> Pair
        {
            get
            {
                return this.pair;
            }
            set
            {
                this.SetProperty(ref this.pair, value);
                // The check ends the mutual assignment after one round: A.Pair = B sets B.Pair =
                // A, whose setter finds A.Pair already B.
                if (this.pair != null && !object.Equals(this.pair.Pair, this))
                {
                    this.pair.Pair = this;
                }
            }
        }

        protected virtual Task OnValueSetToMe(T value)
        {
            if (this.valueChanged != null)
            {
                return this.valueChanged(value);
            }
            // Completed task when no callback was supplied.
            return Task.FromResult<object>(null);
        }

        protected virtual Task OnValueSetToPair(T value)
        {
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// This is async void, so callers cannot await it and its exceptions are not observed.
        /// IsReady stays false until both steps finish or one of them fails.
        /// </summary>
        private async void SetValueToPair(T value)
        {
            this.IsReady = false;
            try
            {
                await this.pair.SetValue(value);
                await this.OnValueSetToPair(value);
            }
            catch (Exception ex)
            {
                // Debug.WriteLine output appears only in debug builds.
                System.Diagnostics.Debug.WriteLine(ex);
            }
            finally
            {
                this.IsReady = true;
            }
        }

        private async Task SetValue(T value)
        {
            this.Value = value;
            await this.OnValueSetToMe(value);
        }
    }
}
