using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using LayeredSkin;
using LayeredSkin.Controls;


namespace ERP.ErpFiles
{
    public partial class UserList
    {
        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var imageAttribute1 = new ImageAttributes();
            var imageAttribute2 = new ImageAttributes();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof (UserList));
            var imageAttribute3 = new ImageAttributes();
            var imageAttribute4 = new ImageAttributes();
            var dataGridViewCellStyle1 = new DataGridViewCellStyle();
            var dataGridViewCellStyle2 = new DataGridViewCellStyle();
            var dataGridViewCellStyle3 = new DataGridViewCellStyle();
            var dataGridViewCellStyle4 = new DataGridViewCellStyle();
            layeredPanel3 = new LayeredPanel();
            btn_delete = new LayeredButton();
            btn_modify = new LayeredButton();
            btn_add = new LayeredButton();
            gv1 = new DataGridView();
            dc_UserName = new DataGridViewTextBoxColumn();
            dc_PassWord = new DataGridViewTextBoxColumn();
            layeredPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (gv1)).BeginInit();
            SuspendLayout();
            // 
            // layeredPanel3
            // 
            layeredPanel3.BackColor = Color.Transparent;
            layeredPanel3.Canvas = ((Bitmap) (resources.GetObject("layeredPanel3.Canvas")));
            layeredPanel3.Controls.Add(btn_delete);
            layeredPanel3.Controls.Add(btn_modify);
            layeredPanel3.Controls.Add(btn_add);
            layeredPanel3.ImageAttribute = imageAttribute1;
            layeredPanel3.Location = new Point(0, 0);
            layeredPanel3.Name = "layeredPanel3";
            layeredPanel3.Size = new Size(399, 40);
            layeredPanel3.TabIndex = 0;
            // 
            // btn_delete
            // 
            btn_delete.AdaptImage = true;
            btn_delete.BackColor = Color.FromArgb(173, 244, 102);
            btn_delete.BaseColor = Color.FromArgb(173, 244, 102);
            btn_delete.Canvas = ((Bitmap) (resources.GetObject("btn_delete.Canvas")));
            btn_delete.ControlState = ControlStates.Normal;
            btn_delete.Cursor = Cursors.Hand;
            btn_delete.Font = new Font("Arial Narrow", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (134)));
            btn_delete.HaloColor = Color.White;
            btn_delete.HaloSize = 5;
            btn_delete.HoverImage = null;
            btn_delete.ImageAttribute = imageAttribute2;
            btn_delete.Location = new Point(231, 8);
            btn_delete.Name = "btn_delete";
            btn_delete.NormalImage = null;
            btn_delete.PressedImage = null;
            btn_delete.Size = new Size(71, 25);
            btn_delete.TabIndex = 17;
            btn_delete.Text = "删\u3000除";
            btn_delete.TextLocationOffset = new Point(0, 0);
            btn_delete.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            btn_delete.TextShowMode = TextShowModes.Anti;
            btn_delete.Click += new EventHandler(btn_delete_Click);
            // 
            // btn_modify
            // 
            btn_modify.AdaptImage = true;
            btn_modify.BackColor = Color.FromArgb(173, 244, 102);
            btn_modify.BaseColor = Color.FromArgb(173, 244, 102);
            btn_modify.Canvas = ((Bitmap) (resources.GetObject("btn_modify.Canvas")));
            btn_modify.ControlState = ControlStates.Normal;
            btn_modify.Cursor = Cursors.Hand;
            btn_modify.Font = new Font("Arial Narrow", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (134)));
            btn_modify.HaloColor = Color.White;
            btn_modify.HaloSize = 5;
            btn_modify.HoverImage = null;
            btn_modify.ImageAttribute = imageAttribute3;
            btn_modify.Location = new Point(122, 8);
            btn_modify.Name = "btn_modify";
            btn_modify.NormalImage = null;
            btn_modify.PressedImage = null;
            btn_modify.Size = new Size(71, 25);
            btn_modify.TabIndex = 16;
            btn_modify.Text = "修\u3000改";
            btn_modify.TextLocationOffset = new Point(0, 0);
            btn_modify.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            btn_modify.TextShowMode = TextShowModes.Anti;
            btn_modify.Click += new EventHandler(btn_modify_Click);
            // 
            // btn_add
            // 
            btn_add.AdaptImage = true;
            btn_add.BackColor = Color.FromArgb(173, 244, 102);
            btn_add.BaseColor = Color.FromArgb(173, 244, 102);
            btn_add.Canvas = ((Bitmap) (resources.GetObject("btn_add.Canvas")));
            btn_add.ControlState = ControlStates.Normal;
            btn_add.Cursor = Cursors.Hand;
            btn_add.Font = new Font("Arial Narrow", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (134)));
            btn_add.HaloColor = Color.White;
            btn_add.HaloSize = 5;
            btn_add.HoverImage = null;
            btn_add.ImageAttribute = imageAttribute4;
            btn_add.Location = new Point(14, 8);
            btn_add.Name = "btn_add";
            btn_add.NormalImage = null;
            btn_add.PressedImage = null;
            btn_add.Size = new Size(71, 25);
            btn_add.TabIndex = 15;
            btn_add.Text = "新\u3000增";
            btn_add.TextLocationOffset = new Point(0, 0);
            btn_add.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            btn_add.TextShowMode = TextShowModes.Anti;
            btn_add.Click += new EventHandler(btn_add_Click);
            // 
            // gv1
            // 
            gv1.AllowUserToAddRows = false;
            gv1.AllowUserToDeleteRows = false;
            gv1.BackgroundColor = Color.FromArgb(236, 255, 236);
            gv1.CellBorderStyle = DataGridViewCellBorderStyle.Raised;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Arial Narrow", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (134)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            gv1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            gv1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gv1.Columns.AddRange(new DataGridViewColumn[] {dc_UserName, dc_PassWord});
            gv1.Location = new Point(0, 40);
            gv1.Name = "gv1";
            gv1.ReadOnly = true;
            gv1.RowHeadersWidth = 20;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = Color.FromArgb(192, 255, 255);
            dataGridViewCellStyle2.SelectionBackColor = Color.Orange;
            dataGridViewCellStyle2.SelectionForeColor = Color.Black;
            gv1.RowsDefaultCellStyle = dataGridViewCellStyle2;
            gv1.RowTemplate.Height = 23;
            gv1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gv1.Size = new Size(399, 388);
            gv1.TabIndex = 1;
            gv1.CellFormatting += new DataGridViewCellFormattingEventHandler(gv1_CellFormatting);
            // 
            // dc_UserName
            // 
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dc_UserName.DefaultCellStyle = dataGridViewCellStyle3;
            dc_UserName.HeaderText = "用户名";
            dc_UserName.Name = "dc_UserName";
            dc_UserName.ReadOnly = true;
            dc_UserName.Width = 205;
            // 
            // dc_PassWord
            // 
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dc_PassWord.DefaultCellStyle = dataGridViewCellStyle4;
            dc_PassWord.HeaderText = "密码";
            dc_PassWord.Name = "dc_PassWord";
            dc_PassWord.ReadOnly = true;
            dc_PassWord.Width = 171;
            // 
            // UserList
            // 
            AutoScaleDimensions = new SizeF(7F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(236, 255, 236);
            ClientSize = new Size(399, 428);
            Controls.Add(gv1);
            Controls.Add(layeredPanel3);
            Font = new Font("Arial Narrow", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (134)));
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            KeyPreview = true;
            MaximumSize = new Size(415, 467);
            MinimumSize = new Size(415, 467);
            Name = "UserList";
            RightToLeft = RightToLeft.No;
            Text = "用户列表";
            KeyDown += new KeyEventHandler(UserList_KeyDown);
            layeredPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (gv1)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        #region Fields

        private System.ComponentModel.IContainer components = null;
        private DataGridViewTextBoxColumn dc_PassWord;
        private DataGridViewTextBoxColumn dc_UserName;
        private DataGridView gv1;
        private LayeredButton btn_delete;
        private LayeredButton btn_modify;
        private LayeredButton btn_add;
        private LayeredPanel layeredPanel3;

        #endregion
    }
}
