/*
 * Provides a Windows Forms inspection window for a backend reached through IIOP remoting on
 * localhost port 8087, which supplies a data adapter proxy and a session proxy. On load it
 * connects, then makes one remote call to prove the backend answers, and shows a message and exits
 * if that call throws. The left panel's buttons fetch vendors, resource items and confirmed orders
 * through managers taken from the adapter, and rebuild the read-only output box with formatted
 * text. The right panel sends the template text to the session for processing. Both proxy fields
 * are set once by tryConnectingToBackend and are used by every handler after that.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
namespace vendorDebugger
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Binds to the C runtime's floating-point package reset, which is called once before the
		/// message loop starts.
		/// </summary>
		[DllImport("msvcr70.dll", CallingConvention=CallingConvention.Cdecl)]
		
		public static extern int _fpreset();

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button listVendorsButton;
		private System.Windows.Forms.RichTextBox outputBox;
		private System.Windows.Forms.TextBox vendorIdText;
		private System.Windows.Forms.Button vendorDetButton;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.RichTextBox templateText;
		private System.Windows.Forms.Button itemsListButton;
		private System.Windows.Forms.Button itemDetailsButton;
		private System.Windows.Forms.TextBox itemDetailsText;
		private System.Windows.Forms.Button orderDetailsButton;
		private System.Windows.Forms.TextBox orderIdText;
		private System.Windows.Forms.Button listOrdersButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Proxy to the remote data model, null until tryConnectingToBackend runs; every query
		/// handler gets its vendor or order manager from it.
		/// </summary>
		private SpaceTime.DataModel.SpaceTimeDataAdapter dAdapt = null;
		/// <summary>
		/// Session proxy, used only by button1_Click to process templates.
		/// </summary>
		private SpaceTimeMain.STMSession stmSession = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true, that is, when Dispose
			// was called explicitly rather than by the finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.itemDetailsButton = new System.Windows.Forms.Button();
			this.itemDetailsText = new System.Windows.Forms.TextBox();
			this.itemsListButton = new System.Windows.Forms.Button();
			this.vendorDetButton = new System.Windows.Forms.Button();
			this.vendorIdText = new System.Windows.Forms.TextBox();
			this.listVendorsButton = new System.Windows.Forms.Button();
			this.outputBox = new System.Windows.Forms.RichTextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Button();
			this.templateText = new System.Windows.Forms.RichTextBox();
			this.orderDetailsButton = new System.Windows.Forms.Button();
			this.orderIdText = new System.Windows.Forms.TextBox();
			this.listOrdersButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.orderDetailsButton);
			this.groupBox1.Controls.Add(this.orderIdText);
			this.groupBox1.Controls.Add(this.listOrdersButton);
			this.groupBox1.Controls.Add(this.itemDetailsButton);
			this.groupBox1.Controls.Add(this.itemDetailsText);
			this.groupBox1.Controls.Add(this.itemsListButton);
			this.groupBox1.Controls.Add(this.vendorDetButton);
			this.groupBox1.Controls.Add(this.vendorIdText);
			this.groupBox1.Controls.Add(this.listVendorsButton);
			this.groupBox1.Controls.Add(this.outputBox);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(336, 480);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Query System";
			// 
			// itemDetailsButton
			// 
			this.itemDetailsButton.Location = new System.Drawing.Point(16, 118);
			this.itemDetailsButton.Name = "itemDetailsButton";
			this.itemDetailsButton.Size = new System.Drawing.Size(128, 24);
			this.itemDetailsButton.TabIndex = 6;
			this.itemDetailsButton.Text = "Get Item Details";
			this.itemDetailsButton.Click += new System.EventHandler(this.itemDetailsButton_Click);
			// 
			// itemDetailsText
			// 
			this.itemDetailsText.Location = new System.Drawing.Point(152, 120);
			this.itemDetailsText.Name = "itemDetailsText";
			this.itemDetailsText.Size = new System.Drawing.Size(168, 20);
			this.itemDetailsText.TabIndex = 5;
			this.itemDetailsText.Text = "<itemId>";
			// 
			// itemsListButton
			// 
			this.itemsListButton.Location = new System.Drawing.Point(16, 85);
			this.itemsListButton.Name = "itemsListButton";
			this.itemsListButton.Size = new System.Drawing.Size(304, 32);
			this.itemsListButton.TabIndex = 4;
			this.itemsListButton.Text = "List all Items";
			this.itemsListButton.Click += new System.EventHandler(this.itemsListButton_Click);
			// 
			// vendorDetButton
			// 
			this.vendorDetButton.Location = new System.Drawing.Point(16, 56);
			this.vendorDetButton.Name = "vendorDetButton";
			this.vendorDetButton.Size = new System.Drawing.Size(128, 24);
			this.vendorDetButton.TabIndex = 3;
			this.vendorDetButton.Text = "Get Vendor Details";
			this.vendorDetButton.Click += new System.EventHandler(this.vendorDetButton_Click);
			// 
			// vendorIdText
			// 
			this.vendorIdText.Location = new System.Drawing.Point(152, 58);
			this.vendorIdText.Name = "vendorIdText";
			this.vendorIdText.Size = new System.Drawing.Size(168, 20);
			this.vendorIdText.TabIndex = 2;
			this.vendorIdText.Text = "<vendorID>";
			// 
			// listVendorsButton
			// 
			this.listVendorsButton.Location = new System.Drawing.Point(16, 24);
			this.listVendorsButton.Name = "listVendorsButton";
			this.listVendorsButton.Size = new System.Drawing.Size(304, 32);
			this.listVendorsButton.TabIndex = 1;
			this.listVendorsButton.Text = "List all Vendors";
			this.listVendorsButton.Click += new System.EventHandler(this.listVendorsButton_Click);
			// 
			// outputBox
			// 
			this.outputBox.Location = new System.Drawing.Point(8, 216);
			this.outputBox.Name = "outputBox";
			this.outputBox.ReadOnly = true;
			this.outputBox.Size = new System.Drawing.Size(320, 256);
			this.outputBox.TabIndex = 0;
			this.outputBox.Text = "<Output>";
			this.outputBox.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.button1);
			this.groupBox2.Controls.Add(this.templateText);
			this.groupBox2.Location = new System.Drawing.Point(352, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(296, 480);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Parse Template";
			this.groupBox2.Enter += new System.EventHandler(this.groupBox2_Enter);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(24, 424);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(248, 40);
			this.button1.TabIndex = 2;
			this.button1.Text = "Parse Template";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// templateText
			// 
			this.templateText.Location = new System.Drawing.Point(8, 24);
			this.templateText.Name = "templateText";
			this.templateText.Size = new System.Drawing.Size(280, 384);
			this.templateText.TabIndex = 1;
			this.templateText.Text = "<Paste/Type Template Here>";
			// 
			// orderDetailsButton
			// 
			this.orderDetailsButton.Location = new System.Drawing.Point(16, 180);
			this.orderDetailsButton.Name = "orderDetailsButton";
			this.orderDetailsButton.Size = new System.Drawing.Size(128, 24);
			this.orderDetailsButton.TabIndex = 9;
			this.orderDetailsButton.Text = "Get Order Details";
			this.orderDetailsButton.Click += new System.EventHandler(this.orderDetailsButton_Click);
			// 
			// orderIdText
			// 
			this.orderIdText.Location = new System.Drawing.Point(152, 181);
			this.orderIdText.Name = "orderIdText";
			this.orderIdText.Size = new System.Drawing.Size(168, 20);
			this.orderIdText.TabIndex = 8;
			this.orderIdText.Text = "<orderId>";
			// 
			// listOrdersButton
			// 
			this.listOrdersButton.Location = new System.Drawing.Point(16, 146);
			this.listOrdersButton.Name = "listOrdersButton";
			this.listOrdersButton.Size = new System.Drawing.Size(304, 32);
			this.listOrdersButton.TabIndex = 7;
			this.listOrdersButton.Text = "List all Orders";
			this.listOrdersButton.Click += new System.EventHandler(this.listOrdersButton_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(658, 496);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form1";
			this.Text = "Vendor Debugger for STM";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// A missing library is ignored, so the form still starts on machines without that
			// runtime DLL.
			try { _fpreset(); } catch (DllNotFoundException) { }	// a Windows floating-point reset
			Application.Run(new Form1());
		}

		/// <summary>
		/// These empty handlers are wired up in InitializeComponent, so removing one also means
		/// removing its subscription there.
		/// </summary>
		private void richTextBox1_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// RemotingServices.Connect only builds a proxy without contacting the server, so the
		/// GetRooms call is the first real round trip; its count is discarded and only matters
		/// because it throws when the backend is unreachable.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			tryConnectingToBackend();
			try
			{
				dAdapt.GetRooms().Count();
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show("Could not find the backend","Quitting");
				Application.Exit();
			}
			outputBox.Text = "Connected to the data model.";
		}

		private void tryConnectingToBackend()
		{
			Ch.Elca.Iiop.IiopClientChannel iiopClientChannel = new Ch.Elca.Iiop.IiopClientChannel();
			ChannelServices.RegisterChannel(iiopClientChannel);
			dAdapt = (SpaceTime.DataModel.SpaceTimeDataAdapter)
				RemotingServices.Connect(typeof(SpaceTime.DataModel.SpaceTimeDataAdapter),
				"iiop://localhost:8087/SpaceTimeDataModel");
			stmSession = (SpaceTimeMain.STMSession)
				RemotingServices.Connect(typeof(SpaceTimeMain.STMSession),
				"iiop://localhost:8087/SpaceTimeSession");

		}

		/// <summary>
		/// Makes one remote call per vendor after the ID list, so the list's length sets the number
		/// of round trips; for 3 IDs the header reads "There are 3 vendors:" followed by a blank
		/// line.
		/// </summary>
		private void listVendorsButton_Click(object sender, System.EventArgs e)
		{
			SpaceTime.DataModel.VendorOrders.VendorsManager vm = dAdapt.GetVendorsManager();
			string[] vendors = vm.GetAllVendorIds();
			outputBox.Text = "There are " + vendors.Length + " vendors:\n" +"\n";
			foreach(string s in vendors)
			{
				SpaceTime.DataModel.VendorOrders.Vendor v = vm.GetVendor(s);
				outputBox.Text += "[" + v.Id + "]" + "   \t with label \"" +  v.Label + "\"\n";
			}
		}

		/// <summary>
		/// The lookup uses the raw box text, so untouched placeholder text simply returns no
		/// vendor. Tuples whose cost is "absent" are counted instead of printed: 5 tuples with 2
		/// absent give 3 item lines and "There were 2 absent cost items."
		/// </summary>
		private void vendorDetButton_Click(object sender, System.EventArgs e)
		{
			SpaceTime.DataModel.VendorOrders.VendorsManager vm = dAdapt.GetVendorsManager();
			SpaceTime.DataModel.VendorOrders.Vendor vend = vm.GetVendor(vendorIdText.Text);
			if(vend==null)
			{
				System.Windows.Forms.MessageBox.Show("Could not find vendor","Check vendor id");
				return;
			}
			outputBox.Text = "Vendor id:   \t" + vend.Id + "\n";
			outputBox.Text += "Label:   \t" + vend.Label + "\n";
			
			SpaceTime.DataModel.VendorOrders.Tuple[] items = vend.AllItemsAndCosts();
			
			if(items.Length>0)
			{
				int absentCount = 0;
				outputBox.Text += "Items provided:\n";
				for(int i=0;i<items.Length;i++)
				{
					SpaceTime.DataModel.VendorOrders.Tuple tuple = items[i];
					if(tuple.cost=="absent")
					{
						absentCount++;
						continue;
					}
					outputBox.Text += "[" + tuple.itemId + "]     \t for \t" + tuple.cost + "\n";
				}
				outputBox.Text += "There were " + absentCount.ToString() + " absent cost items.";
			}
			else
				outputBox.Text += "Vendor does not sell any items the system knows of.";
			
		}

		private void groupBox2_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Any exception thrown by processVOP, including a remoting failure, is reported only by
		/// its Message text.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.stmSession.processVOP(templateText.Text);
				MessageBox.Show("Template processed");
			}
			catch(Exception dv)
			{
				MessageBox.Show("Error:" + dv.Message);
			}
		}

		/// <summary>
		/// Calls the backend once per resource item ID and prints each item's raw numeric CostType.
		/// </summary>
		private void itemsListButton_Click(object sender, System.EventArgs e)
		{
			SpaceTime.DataModel.VendorOrders.VendorsManager vm = dAdapt.GetVendorsManager();
			string[] ids = vm.GetAllResourceItemIds();
			outputBox.Text = "There are " + ids.Length + " items:\n\n";
			foreach(string s in ids)
			{
				SpaceTime.DataModel.VendorOrders.ResourceItem item =
					vm.GetResourceItem(s);
				outputBox.Text += "[" + item.Id + "]   \t with name\"" + item.Name + "\" and cost type \t" +
					item.CostType + "\n";
			}
		}

		private void itemDetailsButton_Click(object sender, System.EventArgs e)
		{
			SpaceTime.DataModel.VendorOrders.VendorsManager vm = dAdapt.GetVendorsManager();
			SpaceTime.DataModel.VendorOrders.ResourceItem item =
				vm.GetResourceItem(itemDetailsText.Text);
			if(item==null)//error
			{
				MessageBox.Show("Check item id","Item not found");
				return;
			}
			outputBox.Text = "Item id:\t" + item.Id + "\n";
			outputBox.Text += "Label:\t" + item.Name + "\n";
			string cType = "per item per hour";
			// Only CostType 1 maps to "per item"; every other value is shown as "per item per
			// hour".
			if(item.CostType==1)	// on a per item basis
				cType = "per item";
			outputBox.Text += "Cost type:\t" + cType + "\n";
			outputBox.Text += "Services:\t" + item.ServicesCount() + "\n";
			// Services are listed with zero-based indexes, and ServicesCount is called again on
			// every loop pass.
			for(int i=0;i<item.ServicesCount();i++)
				outputBox.Text += "[" + i + "]\t" + item.ServiceAt(i) + "\n";
		}

		/// <summary>
		/// Each property read has its own try, so a getter that throws replaces only that one line
		/// with a "not initialized" note and the rest of the order still prints.
		/// </summary>
		private void listOrdersButton_Click(object sender, System.EventArgs e)
		{
			SpaceTime.DataModel.VendorOrders.OrdersManager om = dAdapt.GetOrdersManager();
			long[] ids = om.GetAllConfirmedOrderIds();
			outputBox.Text = "There are " + ids.Length + " orders.\n";
			for(int i=0;i<ids.Length;i++)
			{
				outputBox.Text += "[" + ids[i] + "]\n";
				SpaceTime.DataModel.VendorOrders.Order ord = om.GetConfirmedOrder(ids[i]);
				try
				{
					outputBox.Text += "Event:\t" + ord.EventId + "\n";
				}
				catch{outputBox.Text += "Event name not initialized.\n";}
				try
				{
					outputBox.Text += "Location:\t" + ord.RoomId + "\n";
				}
				catch{outputBox.Text += "Location not initialized.\n";}
				try
				{
					outputBox.Text += "Item:\t" + ord.ItemId + "\n";
				}
				catch{outputBox.Text += "Item id not initialized.\n";}
				try
				{
					outputBox.Text += "Duration:\t" + ord.Duration + "\n";
				}
				catch{outputBox.Text += "Duration not initialized.\n";}
				try
				{
					outputBox.Text += "Start:\t" + ord.StartTime + "\n\n";
				}
				catch{outputBox.Text += "Start time not initialized.\n";}
			}
		}

		private void orderDetailsButton_Click(object sender, System.EventArgs e)
		{
			SpaceTime.DataModel.VendorOrders.OrdersManager om = dAdapt.GetOrdersManager();
			long id = 0;
			// Empty, non-numeric or out-of-range text (for example "12a") makes long.Parse throw,
			// which ends the handler before any remote call for the order.
			try
			{
				id = long.Parse(orderIdText.Text);
			}
			catch
			{
				MessageBox.Show("Order id error","id has to be a number");
				return;
			}
			SpaceTime.DataModel.VendorOrders.Order ord = om.GetConfirmedOrder(id);
			if(ord==null)
			{
				MessageBox.Show("Order not found","Check order id");
				return;
			}
			// These reads are not wrapped in try blocks as they are in the order list. ExternalId
			// appears only in this view.
			outputBox.Text = "Event:\t" + ord.EventId + "\n";
			outputBox.Text += "External id:\t" + ord.ExternalId + "\n";
			outputBox.Text += "Location:\t" + ord.RoomId + "\n";
			outputBox.Text += "Item:\t" + ord.ItemId + "\n";
			outputBox.Text += "Duration:\t" + ord.Duration + "\n";
			outputBox.Text += "Start:\t" + ord.StartTime + "\n\n";
		}
	}
}
