/*
 * Shows, edits and sends a UserRegistration's record in a two-column form of labelled fields. Once
 * the control has a window handle, LoadRecord fetches the record, regions and states on a pool
 * thread and fills the fields on the UI thread. Picking a region loads its countries the same way.
 * Send checks the ZIP, builds a UserDef, registers it and then raises Registered. All three go
 * through Work, which disables the form while it runs and shows errors in the status line.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace HLUserRegistration
{
	/// <summary>
	/// Shows and edits this PC's registration and sends it. The record and the region, country and
	/// state lists come from the server on a worker thread; errors show in the status line.
	/// </summary>
	public class RegistrationEditor : UserControl
	{
		/// <summary>Raised on the UI thread when the server has registered the user.</summary>
		public event EventHandler Registered;

		private UserRegistration registration;
		private TableLayoutPanel table = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10), AutoScroll = true };
		private Label lbRecord = new Label() { AutoSize = true };
		private Label lbStatus = new Label() { Dock = DockStyle.Bottom, Height = 40, Padding = new Padding(10, 0, 10, 0) };
		private TextBox tbName, tbCompany, tbStreet1, tbStreet2, tbCity, tbProvince, tbZip, tbPostalCode, tbPhone, tbEMail;
		private ComboBox cbRegion, cbCountry, cbState;
		private Button btSend = new Button() { Text = "Register", AutoSize = true };
		/// <summary>
		/// These arrays are filled on a worker thread inside Work and read only in the matching
		/// done callback, which runs afterwards on the UI thread.
		/// </summary>
		private RegionDef[] regions;
		private CountryDef[] countries;
		private StateDef[] states;

		public RegistrationEditor(UserRegistration registration)
		{
			this.registration = registration;
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			Add("", lbRecord);
			tbName = AddText("Name");
			tbCompany = AddText("Company");
			tbStreet1 = AddText("Street");
			tbStreet2 = AddText("");
			tbCity = AddText("City");
			cbRegion = AddList("Region", "Name");
			cbCountry = AddList("Country", "Name");
			cbState = AddList("State (USA)", "NameLong");
			tbProvince = AddText("State / Province");
			tbZip = AddText("ZIP code (USA)");
			tbPostalCode = AddText("Postal code");
			tbPhone = AddText("Phone");
			tbEMail = AddText("E-mail");
			Add("", btSend);
			Controls.Add(table);
			Controls.Add(lbStatus);
			cbRegion.SelectedIndexChanged += delegate { LoadCountries(); };
			btSend.Click += delegate { Send(); };
			// Loading waits for the handle because Work returns its results through BeginInvoke,
			// which needs the control's window handle.
			HandleCreated += delegate { LoadRecord(); };
		}

		private void Add(string label, Control control)
		{
			// The label and its control share row RowCount; incrementing only on the second add
			// moves the next pair down one row.
			table.Controls.Add(new Label() { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, table.RowCount);
			table.Controls.Add(control, 1, table.RowCount++);
		}

		private TextBox AddText(string label)
		{
			TextBox box = new TextBox() { Dock = DockStyle.Fill };
			Add(label, box);
			return box;
		}

		private ComboBox AddList(string label, string member)
		{
			ComboBox box = new ComboBox() { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = member };
			Add(label, box);
			return box;
		}

		private void LoadRecord()
		{
			Work("Reading the registration from the server...", delegate
			{
				// A null User means no check has run yet, so the server is asked for this PC's
				// record first; the done callback below reads that record.
				if (registration.User == null)
					registration.RegistrationNeeded();
				regions = registration.GetRegions();
				states = registration.GetStates();
			}, delegate
			{
				UserDef user = registration.User;
				ShowRecord(user);
				tbName.Text = user.NameUser;
				tbCompany.Text = user.Company;
				tbStreet1.Text = user.StreetAddress1;
				tbStreet2.Text = user.StreetAddress2;
				tbCity.Text = user.City;
				tbProvince.Text = user.StateProvince;
				tbPostalCode.Text = user.PostalCode;
				tbPhone.Text = user.Phone;
				tbEMail.Text = user.EMail;
				// A Zip of 0 stands for no ZIP and shows as an empty box; Send turns an empty box
				// back into 0.
				tbZip.Text = user.Zip != 0 ? user.Zip.ToString() : "";
				cbState.Items.Add("");
				cbState.Items.AddRange(states);
				// Item 0 is the blank entry, so each state sits one past its array index: a match
				// at index 2 selects item 3, and no match (-1) gives 0, the blank.
				cbState.SelectedIndex = Math.Max(0, Array.FindIndex(states, s => s.NameShort == user.StateUSA) + 1);
				cbRegion.Items.AddRange(regions);
				// Setting the index raises SelectedIndexChanged, which loads the countries; no
				// matching region gives -1, and LoadCountries returns on a null selection.
				cbRegion.SelectedIndex = Array.FindIndex(regions, r => r.ID == user.RegionID);
			});
		}

		private void LoadCountries()
		{
			RegionDef region = cbRegion.SelectedItem as RegionDef;
			if (region == null)
				return;
			Work("Reading the countries of " + region.Name + "...", delegate { countries = registration.GetCountries(region.ID); }, delegate
			{
				// Clearing drops the previous region's countries; the one matching the stored
				// record's CountryID is selected, otherwise none.
				cbCountry.Items.Clear();
				cbCountry.Items.AddRange(countries);
				cbCountry.SelectedIndex = Array.FindIndex(countries, c => c.ID == registration.User.CountryID);
			});
		}

		private void ShowRecord(UserDef user)
		{
			lbRecord.Text = user.ID > 0
				? string.Format("User ID {0}, registered {1:d} ({2}\\{3})", user.ID, user.RegistrationDate, user.NamePC, user.Login)
				: "This PC is not registered.";
			btSend.Text = user.ID > 0 ? "Update registration" : "Register";
		}

		private void Send()
		{
			int zip = 0;
			// An empty box leaves zip at 0; text that is not a whole number stops the send with an
			// error before anything reaches the server.
			if (tbZip.Text.Trim() != "" && !int.TryParse(tbZip.Text.Trim(), out zip))
			{
				SetStatus("The ZIP code is a number; put other codes under Postal code.", true);
				return;
			}
			RegionDef region = cbRegion.SelectedItem as RegionDef;
			CountryDef country = cbCountry.SelectedItem as CountryDef;
			StateDef state = cbState.SelectedItem as StateDef;
			// ID -1, meaning no record yet, registers a new user; an unselected list gives -1 or
			// an empty state code.
			UserDef user = new UserDef()
			{
				ID = registration.ID, NameUser = tbName.Text.Trim(), Company = tbCompany.Text.Trim(),
				RegionID = region != null ? region.ID : -1, CountryID = country != null ? country.ID : -1,
				StreetAddress1 = tbStreet1.Text.Trim(), StreetAddress2 = tbStreet2.Text.Trim(), City = tbCity.Text.Trim(),
				StateUSA = state != null ? state.NameShort : "", StateProvince = tbProvince.Text.Trim(), Zip = zip,
				PostalCode = tbPostalCode.Text.Trim(), Phone = tbPhone.Text.Trim(), EMail = tbEMail.Text.Trim()
			};
			// Register writes the server's ID, this PC's name and login, and the date into user on
			// the worker thread, so done can show them.
			Work("Sending the registration...", delegate { registration.Register(user); }, delegate
			{
				ShowRecord(user);
				SetStatus("Registered with user ID " + user.ID + ".", false);
				if (Registered != null)
					Registered(this, EventArgs.Empty);
			});
		}

		private void SetStatus(string text, bool error)
		{
			lbStatus.Text = text;
			lbStatus.ForeColor = error ? Color.Firebrick : SystemColors.ControlText;
		}

		/// <summary>
		/// Runs work on a worker thread with the form disabled, then done on the UI thread; an
		/// error goes to the status line instead.
		/// </summary>
		private void Work(string status, ThreadStart work, MethodInvoker done)
		{
			SetStatus(status, false);
			table.Enabled = false;
			ThreadPool.QueueUserWorkItem(delegate
			{
				Exception error = null;
				try { work(); }
				catch (Exception e) { error = e; }
				try
				{
					// On the UI thread the form is enabled again whether or not the work failed;
					// the status is cleared so that done can set its own.
					BeginInvoke((MethodInvoker)delegate
					{
						table.Enabled = true;
						SetStatus("", false);
						if (error != null)
							SetStatus(error.Message, true);
						else
							done();
					});
				}
				catch (InvalidOperationException)
				{
					// the editor was closed meanwhile
				}
			});
		}
	}
}
