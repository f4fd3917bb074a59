/*
 * Wraps a list box with a column of icon buttons and a context menu offering add, copy, edit,
 * remove, clear and reorder actions. Clicks, menu items and keys all lead to the same handlers.
 * Reorder, copy and remove work directly on the list box. Add and edit are only announced through
 * OnAdd and OnEdit for the host to handle, and edit fires only when an item is selected.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObveTec.Windows.Forms;

namespace ObveTec.Windows.ThemedForms;

public partial class TCommon2ListBox : TUserControl
{
	/// <summary>
	/// Icons and click handlers are attached only after InitializeComponent, because the image
	/// boxes are null until it creates them.
	/// </summary>
	public TCommon2ListBox()
	{
		InitializeComponent();

		// The inner list box is given this same regular-style font further down, so both render
		// text alike.
		this.Font = new Font(this.Font, FontStyle.Regular);
		imageBox1.SetIcon( "plus-circle" );
		imageBox1.MouseClick += imageBox1_MouseClick;

		imageBox2.SetIcon( "edit-2-circle" );
		imageBox2.MouseClick += imageBox2_MouseClick;

		imageBox6.SetIcon( "minus-circle" );
		imageBox6.MouseClick += imageBox6_MouseClick;

		imageBox3.SetIcon( "arrow-up-circle" );
		imageBox3.MouseClick += imageBox3_MouseClick;

		imageBox4.SetIcon( "arrow-down-circle" );
		imageBox4.MouseClick += imageBox4_MouseClick;

		imageBox5.SetIcon( "menu_circle" );
		imageBox5.MouseClick += imageBox5_MouseClick;

		listBox1.Font = this.Font;

		listBox1.BorderStyle = BorderStyle.None;
		this.PassthroughEvents( listBox1 );
		this.PassthroughEvents( imageBox1 );
		this.PassthroughEvents( imageBox2 );
		this.PassthroughEvents( imageBox6 );
		this.PassthroughEvents( imageBox3 );
		this.PassthroughEvents( imageBox4 );
		this.PassthroughEvents( imageBox5 );
	}

	protected override void OnLoad( EventArgs e )
	{
		base.OnLoad( e );
		// Runs the resize handling once at load, before the user has resized anything.
		this.OnResize( e );
	}

	protected override void OnGotFocus( EventArgs e )
	{
		base.OnGotFocus( e );
		// Focus is forwarded so that keystrokes land in the list rather than on the container.
		listBox1.Focus();
	}

	protected override void OnKeyDown( KeyEventArgs e )
	{
		base.OnKeyDown( e );

		// Keys not listed here get only the base handling. Insert raises OnAdd with this control
		// as the sender, while the menu and the button pass their own sender.
		switch ( e.KeyCode )
		{
		case Keys.Enter: {
			this.AcceptButton?.PerformClick( );
			return;
		}

		case Keys.Escape: {
			this.Close();
			return;
		}

		case Keys.Insert: {
			this.OnAdd?.Invoke( this, e );
			return;
		}

		case Keys.F2: {
			// F2 goes through the same selection check as the menu's Edit item.
			this.editToolStripMenuItem_Click( this, e );
			return;
		}
		}
	}

	[Browsable( false )]
	[EditorBrowsable( EditorBrowsableState.Never )]
	public TC1ListBox ListBox
	{
		get => this.listBox1;
		set => this.listBox1 = value;
	}

	/// <summary>
	/// Returns the inner list's own collection, so strings edited in the designer are serialized as
	/// content into listBox1.
	/// </summary>
	[Browsable( true )]
	[Category( "Data" )]
	[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
	[Editor( "System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof( System.Drawing.Design.UITypeEditor ) )]
	[EditorBrowsable( EditorBrowsableState.Advanced )]
	public ListBox.ObjectCollection Items => this.listBox1.Items;

	[Browsable( false )]
	[EditorBrowsable( EditorBrowsableState.Never )]
	public event EventHandler? OnAdd;

	[Browsable( false )]
	[EditorBrowsable( EditorBrowsableState.Never )]
	public event EventHandler? OnEdit;

	private void listBox1_MouseDoubleClick( object sender, MouseEventArgs e )
	{
		this.editToolStripMenuItem_Click( sender, e );
	}

	private void addItemToolStripMenuItem_Click( object sender, EventArgs e )
	{
		this.OnAdd?.Invoke( sender, e );
	}

	private void toolStripMenuItem2_Click( object sender, EventArgs e )
	{
		listBox1.CopyItem( );
	}

	private void editToolStripMenuItem_Click( object sender, EventArgs e )
	{
		// With nothing selected, SelectedIndex is -1, so OnEdit is not raised. For example, an
		// empty list, a double-click on blank space, or F2 with no selection all stop here.
		if ( listBox1.SelectedIndex < 0 )
		{
			return;
		}

		if ( listBox1.SelectedItem == null )
		{
			return;
		}

		this.OnEdit?.Invoke( sender, e );
	}

	private void removeToolStripMenuItem_Click( object sender, EventArgs e )
	{
		listBox1.RemoveItem();
	}

	private void toolStripMenuItem1_Click( object sender, EventArgs e )
	{
		// Clears the list directly without raising OnEdit or any other event of this control.
		listBox1.Items.Clear();
	}

	private void moveToTopToolStripMenuItem_Click( object sender, EventArgs e )
	{
		listBox1.MoveToTop( );
	}

	private void moveUpToolStripMenuItem_Click( object sender, EventArgs e )
	{
		listBox1.MoveUp( );
	}

	private void moveDownToolStripMenuItem_Click( object sender, EventArgs e )
	{
		listBox1.MoveDown( );
	}

	private void moveToBottomToolStripMenuItem_Click( object sender, EventArgs e )
	{
		listBox1.MoveToBottom( );
	}

	protected override void Dispose( bool disposing )
	{
		if ( disposing && (components != null) )
		{
			// components owns toolTip1 and contextMenuStrip1, so disposing it releases both.
			components.Dispose( );
		}
		base.Dispose( disposing );
	}

	private void imageBox1_MouseClick( object sender, MouseEventArgs e )
	{
		// Only left clicks act on the image-box buttons. Other mouse buttons are ignored here.
		if (( e != null ) && ( e.Button == MouseButtons.Left ))
		{
			this.OnAdd?.Invoke(sender, e);
		}
	}

	private void imageBox2_MouseClick( object sender, MouseEventArgs e )
	{
		if (( e != null ) && ( e.Button == MouseButtons.Left ))
		{
			this.editToolStripMenuItem_Click( sender, e );
		}
	}

	private void imageBox6_MouseClick( object sender, MouseEventArgs e )
	{
		if (( e != null ) && ( e.Button == MouseButtons.Left ))
		{
			listBox1.RemoveItem();
		}
	}

	private void imageBox3_MouseClick( object sender, MouseEventArgs e )
	{
		if (( e != null ) && ( e.Button == MouseButtons.Left ))
		{
			listBox1.MoveUp();
		}
	}

	private void imageBox4_MouseClick( object sender, MouseEventArgs e )
	{
		if (( e != null ) && ( e.Button == MouseButtons.Left ))
		{
			listBox1.MoveDown();
		}
	}

	private void imageBox5_MouseClick( object sender, MouseEventArgs e )
	{
		if (( e != null ) && ( e.Button == MouseButtons.Left ))
		{
			// Cursor.Position is in screen coordinates, which is what this Show overload expects.
			this.contextMenuStrip1.Show( Cursor.Position );
		}
	}
}
