/*
 * Pairs a default setting with a maximum one and reports which of them is in force, with Upgrade
 * and Downgrade switching between them. Implicit conversions let the wrapper stand in for the bare
 * value and the bare value stand in for the wrapper.
 */
namespace Nokia.Media.MusicClient.Models.Account
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    public class Upgradeable<TSetting> where TSetting : IComparable<TSetting>
    {
        private bool upgraded;

        public Upgradeable(TSetting currentSetting, TSetting maxSetting)
        {
            this.Default = currentSetting;
            this.Max = maxSetting;
        }

        /// <summary>
        /// True only while not upgraded and while Max compares greater than Default; for example,
        /// Default 5 and Max 10 give true, and equal values give false.
        /// </summary>
        public bool CanUpgrade
        {
            get
            {
                return !this.upgraded && this.Max != null && this.Max.CompareTo(this.Default) > 0;
            }
        }

        public TSetting Current
        {
            get
            {
                return this.upgraded ? this.Max : this.Default;
            }
        }

        public TSetting Default { get; private set; }

        public TSetting Max { get; private set; }

        public static implicit operator TSetting(Upgradeable<TSetting> setting)
        {
            return setting.Current;
        }

        /// <summary>
        /// Wrapping a bare value uses it as both default and max, so the result can never report
        /// CanUpgrade.
        /// </summary>
        public static implicit operator Upgradeable<TSetting>(TSetting setting)
        {
            return new Upgradeable<TSetting>(setting, setting);
        }

        public void Downgrade()
        {
            this.upgraded = false;
        }

        public void Upgrade()
        {
            this.upgraded = true;
        }
    }
}
