// Stand-in for the MvvmCross Dialog library's resource class (its ids are set by the app's Resource.UpdateIdValues).
namespace Cirrious.MvvmCross.Dialog.Droid
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public static int dialog_disclosure;
            public static int dialog_expander_ic_minimized;
            public static int dialog_icon;
            public static int dialog_spinner_default_holo_dark;
            public static int dialog_spinner_default_holo_light;
        }

        public partial class Id
        {
            public static int dialog_BoolField;
            public static int dialog_Button;
            public static int dialog_DisclosureField;
            public static int dialog_HtmlField;
            public static int dialog_ImageLeft;
            public static int dialog_ImageRight;
            public static int dialog_LabelField;
            public static int dialog_LabelPercentageField;
            public static int dialog_LabelSubtextField;
            public static int dialog_Panel;
            public static int dialog_RadioButtonList;
            public static int dialog_SliderField;
            public static int dialog_Spinner;
            public static int dialog_ValueField;
            public static int iFormFieldValue;
        }

        public partial class Layout
        {
            public static int dialog_achievements;
            public static int dialog_boolfieldleft;
            public static int dialog_boolfieldright;
            public static int dialog_boolfieldsubleft;
            public static int dialog_boolfieldsubright;
            public static int dialog_button;
            public static int dialog_datefield;
            public static int dialog_fieldsetlabel;
            public static int dialog_floatimage;
            public static int dialog_html;
            public static int dialog_labeldisclosure;
            public static int dialog_labelfieldbelow;
            public static int dialog_labelfieldright;
            public static int dialog_multiline_labelfieldbelow;
            public static int dialog_onofffieldright;
            public static int dialog_panel;
            public static int dialog_root;
            public static int dialog_selectlist;
            public static int dialog_selectlistfield;
            public static int dialog_textarea;
            public static int dialog_textfieldbelow;
            public static int dialog_textfieldright;
        }
    }
}
