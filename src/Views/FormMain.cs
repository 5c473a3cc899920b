/*
 * Main window of the calculator on the .NET Compact Framework for Windows CE, with a multiline
 * expression box, a result label and a Help/Exit menu. It holds no calculation logic. Each edit of
 * the box goes as a string to ExpressionChanged subscribers, and menu clicks go as a
 * MenuActionType through MenuActionClick. Results come back through SetResult. Both controls start
 * with italic placeholder text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

using vCalculator.Interfaces;
using vCalculator.Enums;

namespace vCalculator.Views
{
	public class FormMain : Form, IViewMain
    {
        private MainMenu        mnMenu;
        private MenuItem        MenuHelp;
        private TextBox         TextBoxExpression;
        private Label           LabelResult;
        /// <summary>
        /// The device's soft keyboard; it is enabled when the expression box gets focus and
        /// disabled before Exit is reported.
        /// </summary>
        private InputPanel      SIP = new InputPanel();
        private MenuItem        MenuExit;
        private Label           LabelCopyRight;

        /// <summary>
        /// Backing delegates for the two public events; they stay null until something subscribes,
        /// hence the null checks before each call.
        /// </summary>
        private MenuActionClickHandler MenuAction;
        private ExpressionChangedHandler ExpressionChange;

        private System.ComponentModel.IContainer components = null;

        public FormMain()
        {
			InitializeComponent();
            // Attached after InitializeComponent has created the text box.
            TextBoxExpression.GotFocus += new EventHandler(TextBoxExpression_GotFocus);
        }

        #region IViewMain Members
        public void SetResult(double result)
        {
            // The first result switches the label from its italic placeholder font to a regular
            // 10-point one; later calls find it non-italic and keep it.
            if (LabelResult.Font.Italic) LabelResult.Font = new Font("", 10.0F, FontStyle.Regular);
            LabelResult.Text = result.ToString();
        }
        public void SetResult(String error)
        {
            if (LabelResult.Font.Italic) LabelResult.Font = new Font("", 10.0F, FontStyle.Regular);
            LabelResult.Text = error;
        }
        public void ShowMain()
        {
            Show();
        }
        public void HideMain()
        {
            Hide();
        }
        #endregion

        #region Events Region
        private void TextBoxExpression_GotFocus(object sender, EventArgs e)
        {
            // Only the italic placeholder is cleared, which raises TextChanged with an empty
            // string; a typed expression stays when the box gets focus again.
            if (TextBoxExpression.Font.Italic)
            {
                TextBoxExpression.Font = new Font("", 10.0F, FontStyle.Regular);
                TextBoxExpression.Text = "";
            }
            SIP.Enabled = true; //Разрешить показ виртуальной клавиатуры
        }
        private void MenuExit_Click(object sender, EventArgs e)
        {
            SIP.Enabled = false;
            if (MenuAction != null) MenuAction(MenuActionType.Exit);
        }
        private void MenuHelp_Click(object sender, EventArgs e)
        {
            if (MenuAction != null) MenuAction(MenuActionType.Help);
        }
        private void TextBoxExpression_TextChanged(object sender, EventArgs e)
        {
            if(ExpressionChange!=null)
            {
                // Raised for typed and programmatic changes alike. The placeholder text is never
                // reported, because InitializeComponent attaches this handler after assigning that
                // text.
                ExpressionChange(this.TextBoxExpression.Text);
            }
        }
        #endregion

        #region Members Region
        public event MenuActionClickHandler MenuActionClick
        {
            add { MenuAction += value; }
            remove { MenuAction -= value; }
        }
        public event ExpressionChangedHandler ExpressionChanged
        {
            add { ExpressionChange += value; }
            remove { ExpressionChange -= value; }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() 
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.mnMenu = new System.Windows.Forms.MainMenu();
            this.MenuHelp = new System.Windows.Forms.MenuItem();
            this.MenuExit = new System.Windows.Forms.MenuItem();
            this.TextBoxExpression = new System.Windows.Forms.TextBox();
            this.LabelResult = new System.Windows.Forms.Label();
            this.LabelCopyRight = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mnMenu
            // 
            this.mnMenu.MenuItems.Add(this.MenuHelp);
            this.mnMenu.MenuItems.Add(this.MenuExit);
            // 
            // MenuHelp
            // 
            this.MenuHelp.Text = "Помощь";
            this.MenuHelp.Click += new System.EventHandler(this.MenuHelp_Click);
            // 
            // MenuExit
            // 
            this.MenuExit.Text = "Выход";
            this.MenuExit.Click += new System.EventHandler(this.MenuExit_Click);
            // 
            // TextBoxExpression
            // 
            this.TextBoxExpression.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxExpression.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.TextBoxExpression.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxExpression.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Italic);
            this.TextBoxExpression.Location = new System.Drawing.Point(0, 66);
            this.TextBoxExpression.Multiline = true;
            this.TextBoxExpression.Name = "TextBoxExpression";
            this.TextBoxExpression.Size = new System.Drawing.Size(240, 187);
            this.TextBoxExpression.TabIndex = 1;
            this.TextBoxExpression.TabStop = false;
            this.TextBoxExpression.Text = "Выражение";
            this.TextBoxExpression.TextChanged += new System.EventHandler(this.TextBoxExpression_TextChanged);
            // 
            // LabelResult
            // 
            this.LabelResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelResult.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.LabelResult.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Italic);
            this.LabelResult.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.LabelResult.Location = new System.Drawing.Point(0, 0);
            this.LabelResult.Name = "LabelResult";
            this.LabelResult.Size = new System.Drawing.Size(240, 66);
            this.LabelResult.Text = "Результат";
            // 
            // LabelCopyRight
            // 
            this.LabelCopyRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelCopyRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.LabelCopyRight.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.LabelCopyRight.ForeColor = System.Drawing.Color.White;
            this.LabelCopyRight.Location = new System.Drawing.Point(0, 253);
            this.LabelCopyRight.Name = "LabelCopyRight";
            this.LabelCopyRight.Size = new System.Drawing.Size(240, 15);
            this.LabelCopyRight.Text = "(C)2008 http://author.example";
            this.LabelCopyRight.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.LabelCopyRight);
            this.Controls.Add(this.LabelResult);
            this.Controls.Add(this.TextBoxExpression);
            this.ForeColor = System.Drawing.Color.White;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mnMenu;
            this.Name = "FormMain";
            this.Text = "vCalculator";
            this.ResumeLayout(false);

        }
		#endregion
	}
}
