/*
 * Picks one of three templates for a TimeSpan whenever the content changes, through the
 * ContentTemplate hook in TemplateSelectorBase. Content that is not a TimeSpan gets no template.
 */
namespace Nokia.Media.MusicClient.Converters.Time
{
    using System;
    using System.Windows;

    public class TrackProgressTemplateSelector : TemplateSelectorBase
    {
        public DataTemplate LongTimeTemplate
        {
            get;
            set;
        }

        public DataTemplate MediumTimeTemplate
        {
            get;
            set;
        }

        public DataTemplate ShortTimeTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// Hours is only the hour component. For example, 1:05:00 picks LongTimeTemplate, 9:59
        /// picks ShortTimeTemplate and 10:00 picks MediumTimeTemplate. A template property left
        /// unset returns null.
        /// </summary>
        public override DataTemplate SelectTemplate(object value, DependencyObject container)
        {
            if (value is TimeSpan)
            {
                TimeSpan timespan = (TimeSpan)value;
                if (timespan.Hours > 0)
                {
                    return LongTimeTemplate;
                }

                if (timespan.Minutes <= 9)
                {
                    return ShortTimeTemplate;
                }

                return MediumTimeTemplate;
            }

            return null;
        }
    }
}
