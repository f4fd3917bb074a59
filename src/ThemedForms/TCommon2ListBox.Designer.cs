using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObveTec.Windows.Forms;

namespace ObveTec.Windows.ThemedForms;

public partial class TCommon2ListBox
{
	private IContainer? components = null;
	private TC1ListBox? listBox1;
	private TImageBox? imageBox1;
	private TImageBox? imageBox3;
	private TImageBox? imageBox4;
	private TImageBox? imageBox5;
	private ToolTip? toolTip1;
	private ContextMenuStrip? contextMenuStrip1;
	private ToolStripMenuItem? addItemToolStripMenuItem;
	private ToolStripMenuItem? editToolStripMenuItem;
	private ToolStripMenuItem? removeToolStripMenuItem;
	private ToolStripSeparator? toolStripSeparator1;
	private ToolStripMenuItem? moveToTopToolStripMenuItem;
	private ToolStripMenuItem? moveUpToolStripMenuItem;
	private ToolStripMenuItem? moveDownToolStripMenuItem;
	private ToolStripMenuItem? moveToBottomToolStripMenuItem;
	private ToolStripMenuItem? toolStripMenuItem2;
	private ToolStripSeparator? toolStripSeparator3;
	private ToolStripSeparator? toolStripSeparator2;
	private ToolStripMenuItem? toolStripMenuItem1;
	private TImageBox? imageBox2;
	private TImageBox? imageBox6;

	void InitializeComponent()
	{
		this.components = new Container( );
		this.listBox1 = new TC1ListBox();
		this.imageBox5 = new TImageBox();
		this.imageBox4 = new TImageBox();
		this.imageBox3 = new TImageBox();
		this.imageBox1 = new TImageBox();
		this.toolTip1 = new ToolTip( this.components );
		this.imageBox2 = new TImageBox();
		this.contextMenuStrip1 = new ContextMenuStrip( this.components );
		this.addItemToolStripMenuItem = new ToolStripMenuItem();
		this.toolStripMenuItem2 = new ToolStripMenuItem();
		this.toolStripSeparator3 = new ToolStripSeparator();
		this.editToolStripMenuItem = new ToolStripMenuItem();
		this.toolStripSeparator2 = new ToolStripSeparator();
		this.removeToolStripMenuItem = new ToolStripMenuItem();
		this.toolStripMenuItem1 = new ToolStripMenuItem();
		this.toolStripSeparator1 = new ToolStripSeparator();
		this.moveToTopToolStripMenuItem = new ToolStripMenuItem();
		this.moveUpToolStripMenuItem = new ToolStripMenuItem();
		this.moveDownToolStripMenuItem = new ToolStripMenuItem();
		this.moveToBottomToolStripMenuItem = new ToolStripMenuItem();
		this.imageBox6 = new TImageBox();
		( (System.ComponentModel.ISupportInitialize)( this.imageBox5 ) ).BeginInit();
		( (System.ComponentModel.ISupportInitialize)( this.imageBox4 ) ).BeginInit();
		( (System.ComponentModel.ISupportInitialize)( this.imageBox3 ) ).BeginInit();
		( (System.ComponentModel.ISupportInitialize)( this.imageBox1 ) ).BeginInit();
		( (System.ComponentModel.ISupportInitialize)( this.imageBox2 ) ).BeginInit();
		this.contextMenuStrip1.SuspendLayout();
		( (System.ComponentModel.ISupportInitialize)( this.imageBox6 ) ).BeginInit();
		this.SuspendLayout();
		// 
		// listBox1
		// 
		this.listBox1.Anchor = ( (AnchorStyles)( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
					| AnchorStyles.Left )
					| AnchorStyles.Right ) );
		this.listBox1.BackColor = SystemColors.Window;
		this.listBox1.DrawMode = DrawMode.OwnerDrawFixed;
		this.listBox1.FormattingEnabled = true;
		this.listBox1.ItemHeight = 15;
		this.listBox1.Location = new Point( 4, 4 );
		this.listBox1.Name = "listBox1";
		this.listBox1.Size = new Size( 98, 214 );
		this.listBox1.TabIndex = 0;
		this.listBox1.MouseDoubleClick += this.listBox1_MouseDoubleClick;
		// 
		// imageBox5
		// 
		this.imageBox5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.imageBox5.BackColor = Color.Transparent;
		this.imageBox5.BackColorHover = Color.Transparent;
		this.imageBox5.BackColorNormal = Color.Transparent;
		this.imageBox5.BackgroundImageLayout = ImageLayout.Center;
		this.imageBox5.ErrorImage = null;
		this.imageBox5.HoverImage = null;
		this.imageBox5.Image = null;
		this.imageBox5.ImageHover = null;
		this.imageBox5.ImageNormal = null;
		this.imageBox5.InitialImage = null;
		this.imageBox5.Location = new Point( 106, 116 );
		this.imageBox5.Name = "imageBox5";
		this.imageBox5.NormalImage = null;
		this.imageBox5.Size = new Size( 18, 18 );
		this.imageBox5.SizeMode = PictureBoxSizeMode.CenterImage;
		this.imageBox5.TabIndex = 6;
		this.imageBox5.TabStop = false;
		this.toolTip1.SetToolTip( this.imageBox5, "Menu" );
		// 
		// imageBox4
		// 
		this.imageBox4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.imageBox4.BackColor = Color.Transparent;
		this.imageBox4.BackColorHover = Color.Transparent;
		this.imageBox4.BackColorNormal = Color.Transparent;
		this.imageBox4.BackgroundImageLayout = ImageLayout.Center;
		this.imageBox4.ErrorImage = null;
		this.imageBox4.HoverImage = null;
		this.imageBox4.Image = null;
		this.imageBox4.ImageHover = null;
		this.imageBox4.ImageNormal = null;
		this.imageBox4.InitialImage = null;
		this.imageBox4.Location = new Point( 106, 92 );
		this.imageBox4.Name = "imageBox4";
		this.imageBox4.NormalImage = null;
		this.imageBox4.Size = new Size( 18, 18 );
		this.imageBox4.SizeMode = PictureBoxSizeMode.CenterImage;
		this.imageBox4.TabIndex = 5;
		this.imageBox4.TabStop = false;
		this.toolTip1.SetToolTip( this.imageBox4, "Move Down" );
		// 
		// imageBox3
		// 
		this.imageBox3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.imageBox3.BackColor = Color.Transparent;
		this.imageBox3.BackColorHover = Color.Transparent;
		this.imageBox3.BackColorNormal = Color.Transparent;
		this.imageBox3.BackgroundImageLayout = ImageLayout.Center;
		this.imageBox3.ErrorImage = null;
		this.imageBox3.HoverImage = null;
		this.imageBox3.Image = null;
		this.imageBox3.ImageHover = null;
		this.imageBox3.ImageNormal = null;
		this.imageBox3.InitialImage = null;
		this.imageBox3.Location = new Point( 106, 72 );
		this.imageBox3.Name = "imageBox3";
		this.imageBox3.NormalImage = null;
		this.imageBox3.Size = new Size( 18, 18 );
		this.imageBox3.SizeMode = PictureBoxSizeMode.CenterImage;
		this.imageBox3.TabIndex = 4;
		this.imageBox3.TabStop = false;
		this.toolTip1.SetToolTip( this.imageBox3, "Move Up" );
		// 
		// imageBox1
		// 
		this.imageBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.imageBox1.BackColor = Color.Transparent;
		this.imageBox1.BackColorHover = Color.Transparent;
		this.imageBox1.BackColorNormal = Color.Transparent;
		this.imageBox1.BackgroundImageLayout = ImageLayout.Center;
		this.imageBox1.ErrorImage = null;
		this.imageBox1.HoverImage = null;
		this.imageBox1.Image = null;
		this.imageBox1.ImageHover = null;
		this.imageBox1.ImageNormal = null;
		this.imageBox1.InitialImage = null;
		this.imageBox1.Location = new Point( 106, 4 );
		this.imageBox1.Name = "imageBox1";
		this.imageBox1.NormalImage = null;
		this.imageBox1.Size = new Size( 18, 18 );
		this.imageBox1.SizeMode = PictureBoxSizeMode.CenterImage;
		this.imageBox1.TabIndex = 2;
		this.imageBox1.TabStop = false;
		this.toolTip1.SetToolTip( this.imageBox1, "Add" );
		// 
		// imageBox2
		// 
		this.imageBox2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.imageBox2.BackColor = Color.Transparent;
		this.imageBox2.BackColorHover = Color.Transparent;
		this.imageBox2.BackColorNormal = Color.Transparent;
		this.imageBox2.BackgroundImageLayout = ImageLayout.Center;
		this.imageBox2.ErrorImage = null;
		this.imageBox2.HoverImage = null;
		this.imageBox2.Image = null;
		this.imageBox2.ImageHover = null;
		this.imageBox2.ImageNormal = null;
		this.imageBox2.InitialImage = null;
		this.imageBox2.Location = new Point( 106, 24 );
		this.imageBox2.Name = "imageBox2";
		this.imageBox2.NormalImage = null;
		this.imageBox2.Size = new Size( 18, 18 );
		this.imageBox2.SizeMode = PictureBoxSizeMode.CenterImage;
		this.imageBox2.TabIndex = 7;
		this.imageBox2.TabStop = false;
		this.toolTip1.SetToolTip( this.imageBox2, "Edit" );
		// 
		// contextMenuStrip1
		// 
		this.contextMenuStrip1.Items.AddRange( new ToolStripItem[] { this.addItemToolStripMenuItem, this.toolStripMenuItem2, this.toolStripSeparator3, this.editToolStripMenuItem, this.toolStripSeparator2, this.removeToolStripMenuItem, this.toolStripMenuItem1, this.toolStripSeparator1, this.moveToTopToolStripMenuItem, this.moveUpToolStripMenuItem, this.moveDownToolStripMenuItem, this.moveToBottomToolStripMenuItem } );
		this.contextMenuStrip1.Name = "contextMenuStrip1";
		this.contextMenuStrip1.Size = new Size( 163, 220 );
		// 
		// addItemToolStripMenuItem
		// 
		this.addItemToolStripMenuItem.Name = "addItemToolStripMenuItem";
		this.addItemToolStripMenuItem.Size = new Size( 162, 22 );
		this.addItemToolStripMenuItem.Text = "&Add";
		this.addItemToolStripMenuItem.Click += this.addItemToolStripMenuItem_Click;
		// 
		// toolStripMenuItem2
		// 
		this.toolStripMenuItem2.Name = "toolStripMenuItem2";
		this.toolStripMenuItem2.Size = new Size( 162, 22 );
		this.toolStripMenuItem2.Text = "&Copy";
		this.toolStripMenuItem2.Click += this.toolStripMenuItem2_Click;
		// 
		// toolStripSeparator3
		// 
		this.toolStripSeparator3.Name = "toolStripSeparator3";
		this.toolStripSeparator3.Size = new Size( 159, 6 );
		// 
		// editToolStripMenuItem
		// 
		this.editToolStripMenuItem.Name = "editToolStripMenuItem";
		this.editToolStripMenuItem.Size = new Size( 162, 22 );
		this.editToolStripMenuItem.Text = "&Edit";
		this.editToolStripMenuItem.Click += this.editToolStripMenuItem_Click;
		// 
		// toolStripSeparator2
		// 
		this.toolStripSeparator2.Name = "toolStripSeparator2";
		this.toolStripSeparator2.Size = new Size( 159, 6 );
		// 
		// removeToolStripMenuItem
		// 
		this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
		this.removeToolStripMenuItem.Size = new Size( 162, 22 );
		this.removeToolStripMenuItem.Text = "&Remove";
		this.removeToolStripMenuItem.Click += this.removeToolStripMenuItem_Click;
		// 
		// toolStripMenuItem1
		// 
		this.toolStripMenuItem1.Name = "toolStripMenuItem1";
		this.toolStripMenuItem1.Size = new Size( 162, 22 );
		this.toolStripMenuItem1.Text = "Remove A&ll";
		this.toolStripMenuItem1.Click += this.toolStripMenuItem1_Click;
		// 
		// toolStripSeparator1
		// 
		this.toolStripSeparator1.Name = "toolStripSeparator1";
		this.toolStripSeparator1.Size = new Size( 159, 6 );
		// 
		// moveToTopToolStripMenuItem
		// 
		this.moveToTopToolStripMenuItem.Name = "moveToTopToolStripMenuItem";
		this.moveToTopToolStripMenuItem.Size = new Size( 162, 22 );
		this.moveToTopToolStripMenuItem.Text = "Move To &Top";
		this.moveToTopToolStripMenuItem.Click += this.moveToTopToolStripMenuItem_Click;
		// 
		// moveUpToolStripMenuItem
		// 
		this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
		this.moveUpToolStripMenuItem.Size = new Size( 162, 22 );
		this.moveUpToolStripMenuItem.Text = "Move &Up";
		this.moveUpToolStripMenuItem.Click += this.moveUpToolStripMenuItem_Click;
		// 
		// moveDownToolStripMenuItem
		// 
		this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
		this.moveDownToolStripMenuItem.Size = new Size( 162, 22 );
		this.moveDownToolStripMenuItem.Text = "Move &Down";
		this.moveDownToolStripMenuItem.Click += this.moveDownToolStripMenuItem_Click;
		// 
		// moveToBottomToolStripMenuItem
		// 
		this.moveToBottomToolStripMenuItem.Name = "moveToBottomToolStripMenuItem";
		this.moveToBottomToolStripMenuItem.Size = new Size( 162, 22 );
		this.moveToBottomToolStripMenuItem.Text = "Move To &Bottom";
		this.moveToBottomToolStripMenuItem.Click += this.moveToBottomToolStripMenuItem_Click;
		// 
		// imageBox6
		// 
		this.imageBox6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.imageBox6.BackColor = Color.Transparent;
		this.imageBox6.BackColorHover = Color.Transparent;
		this.imageBox6.BackColorNormal = Color.Transparent;
		this.imageBox6.BackgroundImageLayout = ImageLayout.Center;
		this.imageBox6.ErrorImage = null;
		this.imageBox6.HoverImage = null;
		this.imageBox6.Image = null;
		this.imageBox6.ImageHover = null;
		this.imageBox6.ImageNormal = null;
		this.imageBox6.InitialImage = null;
		this.imageBox6.Location = new Point( 106, 44 );
		this.imageBox6.Name = "imageBox6";
		this.imageBox6.NormalImage = null;
		this.imageBox6.Size = new Size( 18, 18 );
		this.imageBox6.SizeMode = PictureBoxSizeMode.CenterImage;
		this.imageBox6.TabIndex = 8;
		this.imageBox6.TabStop = false;
		this.toolTip1.SetToolTip( this.imageBox6, "Remove" );
		// 
		// TCommon2ListBox
		// 
		this.AutoScaleMode = AutoScaleMode.None;
		this.Controls.Add( this.imageBox6 );
		this.Controls.Add( this.imageBox2 );
		this.Controls.Add( this.imageBox5 );
		this.Controls.Add( this.imageBox4 );
		this.Controls.Add( this.imageBox3 );
		this.Controls.Add( this.imageBox1 );
		this.Controls.Add( this.listBox1 );
		this.Margin = new Padding( 10 );
		this.Name = "TListBox";
		this.Padding = new Padding( 4, 4, 3, 3 );
		this.Size = new Size( 128, 225 );
		( (System.ComponentModel.ISupportInitialize)( this.imageBox5 ) ).EndInit();
		( (System.ComponentModel.ISupportInitialize)( this.imageBox4 ) ).EndInit();
		( (System.ComponentModel.ISupportInitialize)( this.imageBox3 ) ).EndInit();
		( (System.ComponentModel.ISupportInitialize)( this.imageBox1 ) ).EndInit();
		( (System.ComponentModel.ISupportInitialize)( this.imageBox2 ) ).EndInit();
		this.contextMenuStrip1.ResumeLayout( false );
		( (System.ComponentModel.ISupportInitialize)( this.imageBox6 ) ).EndInit();
		this.ResumeLayout( false );
	}
}
