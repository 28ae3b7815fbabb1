using System.Windows.Forms;

namespace VellaVan.Models
{
    /// <summary>
    /// Asks what to do with emails that were saved before: the first button answers Yes, the second Ignore and the third No
    /// </summary>
    public partial class ConfirmSave : Form
    {
        public ConfirmSave(string strMessage, string strFirstButton, string strSecondButton, string strThirdButton)
        {
            InitializeComponent();
            lblMessage.Text = strMessage;
            btnFirst.Text = strFirstButton;
            btnSecond.Text = strSecondButton;
            btnThird.Text = strThirdButton;
        }
    }
}
