/*
 * Dialog that shows an executable name and lets the user add optional window class name and window
 * caption qualifiers, plus the way the caption should be matched. Each property reads from and
 * writes to its controls directly. Values set before ShowDialog therefore appear in the dialog,
 * and values read after it reflect the user's edits; the private fields only keep a copy.
 */
using System.Windows.Forms;

namespace _tortaNor
{
	public partial class ExeQualifiersForm : Form
	{

        #region ctors

        /// <summary>
        /// Defaults: empty names and caption, which leaves both qualifier check boxes unchecked,
        /// and PerfectMatch selected.
        /// </summary>
        public ExeQualifiersForm()
		{
			InitializeComponent();
            ExeName = "";
            ClassName = "";
            Caption = "";
            CaptionSearch = WindowCaptionSearch.PerfectMatch;
		}

        /// <summary>
        /// The ExeName text box is read-only in the designer, so the executable name shown can only
        /// come from this argument or the ExeName setter.
        /// </summary>
        public ExeQualifiersForm(string exefilename, string theClassName, string theCaption, WindowCaptionSearch theCaptionSearch)
        {
            InitializeComponent();
            ExeName = exefilename;
            ClassName = theClassName;
            Caption = theCaption;
            CaptionSearch = theCaptionSearch;
        }


        #endregion

        #region ExeName property

        private string exeName;

        public string ExeName
        {
            // The getter also refreshes the backing field from the text box, so the field follows
            // whatever the control holds.
            get { return exeName = this.ExeQualifiers_ExecutableNameTextBox.Text; }
            set { exeName = this.ExeQualifiers_ExecutableNameTextBox.Text = value; }
        }


		#endregion

        #region ClassName property

        private string className;

        public string ClassName
        {
            get { return className = this.ExeQualifiers_ClassNameTextBox.Text; }
            set 
            { 
                className = this.ExeQualifiers_ClassNameTextBox.Text = value;
                // A non-empty class name ticks the check box and an empty one clears it; afterward
                // the user can toggle the box independently of the text.
                this.ExeQualifiers_WindowClassNameCheckBox.Checked = className.Length > 0;
            }
        }

        /// <summary>
        /// Reports only the check box, so it can be true with an empty ClassName if the user
        /// cleared the text.
        /// </summary>
        public bool ClassNameChecked
        {
            get { return this.ExeQualifiers_WindowClassNameCheckBox.Checked; }
        }

        #endregion

        #region Caption property

        private string caption;
        public string Caption
        {
            get { return caption = this.ExeQualifiers_TitleTextBox.Text; }
            set 
            { 
                caption = this.ExeQualifiers_TitleTextBox.Text = value;
                this.ExeQualifiers_WindowCaptionCheckBox.Checked = caption.Length > 0;
            }
        }

        #endregion

        #region CaptionSearch property

        private WindowCaptionSearch captionSearch;


        public WindowCaptionSearch CaptionSearch
        {
            // When no radio button is checked, the getter falls back to the last value passed to
            // the setter.
            get
            {
                // Radio buttons are tested in a fixed order, and the first checked one wins.
                if (this.ExeQualifiers_TitlePerfectMatchRadioButton.Checked)
                {
                    return WindowCaptionSearch.PerfectMatch;
                }
                else if (this.ExeQualifiers_TitleAnywhereRadioButton.Checked)
                {
                    return WindowCaptionSearch.Anywhere;
                }
                else if (this.ExeQualifiers_TitleStartsWithRadioButton.Checked)
                {
                    return WindowCaptionSearch.StartsWith;
                }
                else if (this.ExeQualifiers_TitleEndsWithRadioButton.Checked)
                {
                    return WindowCaptionSearch.EndsWith;
                }
                // failsafe
                return captionSearch;
            }
            set 
            { 
                captionSearch = value;
                // Each button is set to whether it matches the value, so exactly one ends up
                // checked for any of the four known values.
                this.ExeQualifiers_TitlePerfectMatchRadioButton.Checked = captionSearch == WindowCaptionSearch.PerfectMatch;
                this.ExeQualifiers_TitleAnywhereRadioButton.Checked = captionSearch == WindowCaptionSearch.Anywhere;
                this.ExeQualifiers_TitleStartsWithRadioButton.Checked = captionSearch == WindowCaptionSearch.StartsWith;
                this.ExeQualifiers_TitleEndsWithRadioButton.Checked = captionSearch == WindowCaptionSearch.EndsWith;
            }
        }

        public bool CaptionChecked
        {
            get { return this.ExeQualifiers_WindowCaptionCheckBox.Checked; }
        }

        #endregion


	}
}
