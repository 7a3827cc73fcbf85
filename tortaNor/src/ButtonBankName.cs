using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;

namespace _tortaNor
{
    /// <summary>
    /// Class encapsulating a button bank name.
    /// Encapsulating the button name enables us to change it later if we want, 
    /// and if we don't wish to use the Value directly.
    /// </summary>
    public class ButtonBankName : StringWithState
    {
        public ButtonBankName(string value, CfgPropertyState state) 
            : base(value, state) 
        {
        }
        
        public ButtonBankName(ButtonBankName buttonBankName) 
            : base(buttonBankName)

        {
        }
    }
}
