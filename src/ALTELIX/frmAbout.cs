using System;
using System.Windows.Forms;

namespace ALTELIX
{
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the title that the main window carries.
        /// </summary>
        private void frmAbout_Load(object sender, EventArgs e)
        {
            labTitle.Text = Owner.Text;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The main window hides itself before showing this one, so it is made visible again here.
        /// </summary>
        private void frmAbout_FormClosed(object sender, FormClosedEventArgs e)
        {
            Owner.Visible = true;
        }
    }
}
