/*
 * Runs the update-check dialog. On load it restores any update found earlier from UpdateSettings
 * and shows the installed version. The check button downloads the AppInfo.AppUri page, parses it
 * with BasicHtmlDocument and fills the available-version labels. BeginCheckVersion sends pages
 * that have the main layout element to CheckVersionNewSite2, which reads the name and version from
 * the page title, the date from the file-details list, the links from the tool list, and the
 * change log. DisplayUpdateInfos copies that result into the availableVersion field, which decides
 * whether the check button stays enabled, and writes the outcome to UpdateSettings. A small JSON
 * parser reads ld+json script blocks for CheckVersionJSON.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Windows.Forms;

using Sims4TrayImporter.Controls;
using Sims4TrayImporter.Properties;

using SeldaZa.IOShell;
using SeldaZa.Web;

namespace Sims4TrayImporter.Dialogs
{
	/// <summary>
	/// the form to check update of Tray Importer
	/// </summary>
    internal partial class CheckUpdateForm : Form, IUpdateLocale
    {
		/// <summary>
		/// OnShown writes UpdateSettings.UpdateDialogShown only while this is false.
		/// </summary>
		[DefaultValue(false)]
		public bool ShownByUser { get; set; } = false;

		/// <summary>
		/// to store the last version downloaded in the web page
		/// </summary>
		private UpdateInfo availableVersion = new UpdateInfo();

		/// <summary>
		/// Construct to initialize the form
		/// </summary>
        public CheckUpdateForm()
        {
			// Must come before UpdateLocale, because UpdateLocale writes to controls that
			// InitializeComponent creates; reversed, every label assignment would hit a null
			// field.
			InitializeComponent();
			UpdateLocale();
        }

		/// <summary>
		/// update the UI label with the new locale
		/// </summary>
        public void UpdateLocale()
        {
			// Layout is suspended on the form and on each nested panel and group box, so that the
			// many text changes below cause one layout pass per container instead of one per
			// assignment.
			this.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.gbCurrent.SuspendLayout();
			this.gbLatest.SuspendLayout();
			this.tblCurrent.SuspendLayout();
			this.tblLatest.SuspendLayout();

			// All captions come from the StringsLocale resources, so calling UpdateLocale again
			// after a culture change relabels the open dialog.
			this.Text = StringsLocale.DlgUpdate_Caption;
			this.btnCancel.Text = StringsLocale.Dlg_BtnClose;
			this.btnCheckUpdate.Text = StringsLocale.DlgUpdate_Check;
			this.btnUpdateNow.Text = StringsLocale.DlgUpdate_Update;

			// The designer hides this check box, but it is still given localized text.
			this.checkBox1.Text = StringsLocale.DlgUpdate_Option1;


			this.gbCurrent.Text = StringsLocale.DlgUpdate_VerCur;
			this.gbLatest.Text = StringsLocale.DlgUpdate_VerNew;

			this.label1.Text = StringsLocale.DlgUpdate_Row1;
			this.label2.Text = StringsLocale.DlgUpdate_Row2;
			this.label3.Text = StringsLocale.DlgUpdate_Row3;

			// Both group boxes use the same field captions, so the Installed and Available columns
			// stay aligned in wording.
			this.lbCurrentDate.Text = StringsLocale.DlgUpdate_Date;
			this.lbCurrentName.Text = StringsLocale.DlgUpdate_Name;
			this.lbCurrentUri.Text = StringsLocale.DlgUpdate_Url;
			this.lbCurrentVersion.Text = StringsLocale.DlgUpdate_Version;

			this.lbLatestDate.Text = StringsLocale.DlgUpdate_Date;
			this.lbLatestName.Text = StringsLocale.DlgUpdate_Name;
			this.lbLatestUri.Text = StringsLocale.DlgUpdate_Url;
			this.lbLatestVersion.Text = StringsLocale.DlgUpdate_Version;

			this.lbSeeChanges.Text = StringsLocale.DlgUpdate_SeeChanges;

			// Layout resumes from the inner tables outward, then the group boxes, the outer panels
			// and finally the form. Each auto-sized parent then measures children that already
			// have their new text widths.
			this.tblCurrent.ResumeLayout(false);
			this.tblCurrent.PerformLayout();

			this.tblLatest.ResumeLayout(false);
			this.tblLatest.PerformLayout();

			this.gbCurrent.ResumeLayout(false);
			this.gbCurrent.PerformLayout();

			this.gbLatest.ResumeLayout(false);
			this.gbLatest.PerformLayout();

			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();

			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();

			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Shows an update found by an earlier check before the user presses anything, and drops a
		/// cached update that is no longer newer than the running build.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			var us = UpdateSettings.Default;

			bool updAvailable;
			// A failure while reading the stored flag counts as no known update, so a settings
			// problem cannot stop the dialog from loading.
			try
			{
				updAvailable = us.UpdateAvailable;
			}
			catch
			{
				updAvailable = false;
			}

			if (updAvailable)
			{
				var sVersion = us.UpdateVersion;
				Version version;
				// Version.CompareTo returns 1 only when the stored version is greater. For
				// example, stored "1.5.0" against installed 1.4.2 marks an update. An equal, older
				// or unparsable value goes to the else branch.
				if (Version.TryParse(sVersion, out version)
					&& version.CompareTo(AppInfo.Version) == 1)
				{
					availableVersion.HasNewVersion = true;
				}
				else
				{
					updAvailable = false;
					// Clearing and saving the flag means a stale notice disappears for good once
					// the user runs a version at least as new as the stored one.
					us.UpdateAvailable = false;
					us.Save();
				}
				// A date before the cutoff year, which includes the default DateTime (year 1), is
				// shown as "--" rather than formatted.
				var updDate = us.UpdateDate;
				if (updDate.Year >= 2014)
				{
					// Builds a compact date pattern: month names are abbreviated and weekday
					// tokens are removed. "dddd, MMMM d, yyyy" becomes "dddd, MMM d, yyyy", then
					// ", MMM d, yyyy", and after the trims "MMM d, yyyy". "dddd" must be removed
					// before "ddd", or a stray "d" would remain.
					var dformat = CultureInfo.CurrentUICulture.DateTimeFormat.LongDatePattern
						.Replace("MMMM", "MMM")
						.Replace("dddd", "")
						.Replace("ddd", "").Trim(',').Trim();
					this.lbLatestDateValue.Text = us.UpdateDate.ToString(dformat);
				}
				else
				{
					this.lbLatestDateValue.Text = "--";
				}
				
				// The stored version text is shown even when it was just found not to be newer, so
				// the user sees what the last check reported.
				if (!string.IsNullOrWhiteSpace(sVersion))
				{
					lbLatestVersionValue.Text = sVersion;
				}
				else
				{
					lbLatestVersionValue.Text = "--";
				}

				// Only a still-newer stored version changes the buttons. Otherwise the designer
				// defaults stay: check enabled, update disabled, change link hidden.
				if (updAvailable)
				{
					btnCheckUpdate.Enabled = !updAvailable;
					btnUpdateNow.Enabled = updAvailable;
					lbSeeChanges.Visible = updAvailable;
				}
			}

			// The installed-version group is filled on every load, whether or not a cached update
			// exists.
			FillCurrentVersion();
		}

		/// <summary>
		/// Records when the dialog appeared if it was opened automatically rather than by the user.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			// write that the user has seen the modal dialog
			// the form is shown by user will be set to false only in the modal implementation
			// when the console automatically check for update
			if (!this.ShownByUser)
			{
				try
				{
					// Any exception from the settings store is swallowed, so showing the dialog
					// never fails on it.
					UpdateSettings.Default.UpdateDialogShown = DateTime.Now;
				}
				catch { }
			}
		}

		/// <summary>
		/// to do the check for update
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void btnCheckUpdate_Click(object sender, EventArgs e)
		{
			// LoadPage is async void, so the click handler returns at once. The check button stays
			// disabled until LoadPage's finally block runs.
			LoadPage();
		}

		/// <summary>
		/// to redirect the app on the download page
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void btnUpdateNow_Click(object sender, EventArgs e)
		{
			// Opens AppInfo.AppUri, the same page that LoadPage downloads. Browse is told to show
			// any error that comes from opening it.
			Browse.OpenUrl(AppInfo.AppUri, Browse.HandleError.Show);
		}

		/// <summary>
		/// to open the change log on the download page
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void lbSeeChanges_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Opens the same page as the update button, with errors shown by Browse in the same
			// way.
			Browse.OpenUrl(AppInfo.AppUri, Browse.HandleError.Show);
		}

		/// <summary>
		/// Fills the installed-version labels from AppInfo. The name row's text is set even though
		/// the designer keeps that row hidden.
		/// </summary>
		private void FillCurrentVersion()
		{
			lbCurrentNameValue.Text = AppInfo.Title;
			lbCurrentVersionValue.Text = AppInfo.Version.ToString();
			// Same pattern reduction as OnLoad, but without abbreviating the month. "dddd, MMMM d,
			// yyyy" becomes "MMMM d, yyyy".
			var dformat = CultureInfo.CurrentUICulture.DateTimeFormat.LongDatePattern
				.Replace("dddd", "").Replace("ddd", "").Trim(',').Trim();

			var releaseDate = AppInfo.ReleaseDate;
			// ReleaseDate is nullable. With no value, both date label and value are hidden, so the
			// row disappears instead of showing "--".
			if (releaseDate != null)
			{
				lbCurrentDateValue.Text = releaseDate.Value.ToString(dformat);
				lbCurrentDate.Visible = true;
				lbCurrentDateValue.Visible = true;
			}
			else
			{
				lbCurrentDate.Visible = false;
				lbCurrentDateValue.Visible = false;
			}
		}

		/// <summary>
		/// Downloads the application page and hands its text to BeginCheckVersion. It temporarily
		/// changes process-wide ServicePointManager settings and restores them in the finally
		/// block. Any network, TLS or parsing exception is swallowed, which leaves the labels as
		/// they were.
		/// </summary>
		private async void LoadPage()
		{
			// Disabled first so that a second click cannot start an overlapping download while the
			// await is pending.
			btnCheckUpdate.Enabled = false;

			var success = false;
			// -1 is not a SecurityProtocolType value the code ever reads, so it marks "not
			// captured yet". The finally block restores the protocol only if the read below
			// actually happened.
			var oldSecurity = (SecurityProtocolType)(-1);
			try
			{
				// make .Net happy about the SSL certificate
				ServicePointManager.ServerCertificateValidationCallback -= new RemoteCertificateValidationCallback(ValidateRemoteCertificate);
				// The old protocol is saved before TLS 1.2 is forced, because SecurityProtocol is
				// a static setting that affects every later request in the process.
				oldSecurity = ServicePointManager.SecurityProtocol;

				// request the page
				string documentText = null;

				var url = AppInfo.AppUri;
				// The -= above removes any copy left on this static event from an earlier run
				// (delegates for the same method on the same form compare equal), so repeated
				// checks do not stack handlers.
				ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(ValidateRemoteCertificate);
				// Forces TLS 1.2 for this request only; the finally block puts the saved value
				// back.
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

				// The WebClient is disposed when the using block ends, after the download
				// completes or throws.
				using (var client = new WebClient())
				{
					// required forcing html content apparently
					client.Headers[HttpRequestHeader.UserAgent] =
						"Googlebot/2.1 (+http://www.googlebot.com/bot.html)";

					// Sets the encoding WebClient uses to turn the downloaded bytes into a string.
					client.Encoding = Encoding.UTF8;

					// Awaiting from the UI thread resumes on it under the WinForms synchronization
					// context. That is what lets BeginCheckVersion write to labels directly.
					documentText = await client.DownloadStringTaskAsync(url);
				}

				// parse the page
				BeginCheckVersion(documentText);
				success = true;
			}
			catch
			{
			}
			finally
			{
				// Cleanup runs after success or failure. Its own exceptions are swallowed so that
				// the button state below is always restored.
				try
				{
					ServicePointManager.ServerCertificateValidationCallback -= new RemoteCertificateValidationCallback(ValidateRemoteCertificate);
					if (oldSecurity != (SecurityProtocolType)(-1))
					{
						ServicePointManager.SecurityProtocol = oldSecurity;
					}
				}
				catch { }
				// The check button comes back only while no newer version is known. Once
				// DisplayUpdateInfos or OnLoad flags one, further checks stay disabled.
				btnCheckUpdate.Enabled = !availableVersion.HasNewVersion;
			}
		}

		/// <summary>
		/// Accepts the server certificate only when the policy check reported no errors at all; any
		/// chain or name error returns false.
		/// </summary>
		private bool ValidateRemoteCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			if (sslPolicyErrors == SslPolicyErrors.None)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Tag that readProp records for each parsed value. Number covers both int and float
		/// results.
		/// </summary>
		private enum JSONType
		{
			String = 0x00,
			Number = 0x01,
			Object = 0x02,
			Array = 0x03,
			Boolean = 0x04,
		}

		/// <summary>
		/// One name/value pair from a parsed JSON object. value holds a string, int, float, bool,
		/// JSONObject or a list, depending on type.
		/// </summary>
		[DebuggerDisplay("{name} = {value}")]
		private class JSONProp
		{
			public string name;
			public object value;
			public JSONType type;

			/// <summary>
			/// Lets a property be used directly where a string is needed. The value goes through
			/// ToString, so an int 3 gives "3" and a bool true gives "True". The JSONProp itself
			/// must not be null, because prop.value is read first.
			/// </summary>
			public static implicit operator string(JSONProp prop)
			{
				if (prop.value == null)
					return null;
				return prop.value.ToString();
			}
		}

		/// <summary>
		/// properties stays null until the first pair is added. The indexer returns null when there
		/// are no properties or no match, and the first pair wins when a name repeats.
		/// </summary>
		private class JSONObject
		{
			public List<JSONProp> properties;

			public JSONProp this[string name]
			{
				get
				{
					var pr = properties;
					if (pr == null)
						return null;
					return pr.FirstOrDefault(k => k.name == name);
				}
			}
		}

		/// <summary>
		/// A small recursive-descent reader that shares one position, passed by ref, across all
		/// helpers. Most malformed input ends the current object early instead of raising an error.
		/// </summary>
		private class JSONParser
		{
			/// <summary>
			/// The text must start with '{' at index 0. Leading whitespace or any other first
			/// character yields an empty JSONObject. An empty string throws
			/// IndexOutOfRangeException, because the first character is read outside any try.
			/// </summary>
			public JSONObject Parse(string data)
			{
				int pos = 0;
				return ParseObject(data, ref pos);
			}

			/// <summary>
			/// Reads pairs until '}' or a failure. On a normal close, pos ends past the brace and
			/// any following commas and whitespace.
			/// </summary>
			private JSONObject ParseObject(string data, ref int pos)
			{
				var obj = new JSONObject();
				if (data[pos] == '{')
				{
					pos++;
					while (true)
					{
						// Holds the name at index 0 and, after a ':' pair, the value at index 1.
						var prop = new List<object>();
						try
						{
							while (Char.IsWhiteSpace(data[pos]))
								pos++;
							JSONType type;
							readProp(prop, data, out type, ref pos);

							// A missing or blank name ends the object with whatever pairs were
							// read so far.
							if (prop.Count == 0
								|| prop[0] == null
								|| string.IsNullOrWhiteSpace(prop[0] as string))
								break;

							if (obj.properties == null)
								obj.properties = new List<JSONProp>();

							// A name followed by ',' leaves prop with one entry. prop[1] then
							// throws, and the generic catch below ends the object.
							obj.properties.Add(new JSONProp { name = prop[0] as string, value = prop[1], type = type });

							// readProp has already skipped the separators after the value, so the
							// next character is either '}' or the start of the next name.
							if (data[pos] == '}')
							{
								pos++;
								moveToNext(data, ref pos);
								break;
							}
						}
						catch (IndexOutOfRangeException)
						{
							break;
						}
						catch (Exception)
						{
							break;
						}
					}
				}

				return obj;
			}

			/// <summary>
			/// Skips commas and whitespace. It throws IndexOutOfRangeException at the end of the
			/// text, which ParseObject catches.
			/// </summary>
			private void moveToNext(string data, ref int pos)
			{
				while (data[pos] == ',' || Char.IsWhiteSpace(data[pos]))
					pos++;
			}

			/// <summary>
			/// Returns the raw text between the next pair of unescaped quotes and leaves pos on the
			/// closing quote. Escapes are kept as written; Unescape decodes them later.
			/// </summary>
			private string getString(string data, ref int pos)
			{
				// With no opening quote at or after pos, it returns null and leaves pos unchanged.
				var first = data.IndexOf('"', pos);
				if (first == -1)
					return null;

				int closeQuote = first;
				first++;
				int last;
				do
				{
					// Each candidate closing quote is tested by counting the backslashes directly
					// before it. An even count (including zero) closes the string. For \" the
					// count is 1, so the search goes on; for \\" the count is 2, so the string
					// closes there.
					closeQuote = data.IndexOf('"', closeQuote + 1);
					if (closeQuote == -1)
						break;

					last = closeQuote - 1;
					while (last > first && data[last] == '\\')
					{
						last--;
					}
					if (data[last] != '\\')
						last++;
				} while ((((closeQuote - 1) - last) & 0x01) != 0x01);

				// For "" the closing quote is at first, giving an empty string. With no closing
				// quote, closeQuote is -1 and null is returned.
				if (closeQuote >= first)
				{
					pos = closeQuote;
					return data.Substring(first, closeQuote - first);
				}
				return null;
			}

			/// <summary>
			/// Reads one name, then either stops at ',' (a bare string, as in a string array) or
			/// reads ':' and a value. The name and the value are added to entry, and type is set to
			/// match the value.
			/// </summary>
			private void readProp(List<object> entry, string data, out JSONType type, ref int pos)
			{
				type = JSONType.String;
				while (Char.IsWhiteSpace(data[pos]))
					pos++;

				// The pos++ steps past the closing quote of the name.
				entry.Add(getString(data, ref pos));
				pos++;
				while (Char.IsWhiteSpace(data[pos]))
					pos++;
				// A bare string followed by ',' adds only the name; the array branch relies on
				// this to read string elements.
				if (data[pos] == ',')
				{
					
				}
				else if (data[pos] == ':')
				{
					pos++;
					while (Char.IsWhiteSpace(data[pos]))
						pos++;

					// String values are decoded by Unescape, and pos is moved past their closing
					// quote.
					if (data[pos] == '"')
					{
						type = JSONType.String;
						entry.Add(Unescape(getString(data, ref pos)));
						pos++;
					}
					else if (data[pos] == '{')
					{
						type = JSONType.Object;
						// A nested object recurses into ParseObject with the shared pos, which
						// returns just past its '}' and any separators.
						entry.Add(ParseObject(data, ref pos));
					}
					else if (data[pos] == '[')
					{
						type = JSONType.Array;
						pos++;
						while (Char.IsWhiteSpace(data[pos]))
							pos++;

						// An array whose first element is '{' is read as a list of JSONObject. It
						// stops at ']' or at an object with no properties, then steps past the
						// bracket.
						if (data[pos] == '{')
						{
							var list = new List<JSONObject>();
							while (data[pos] != ']')
							{
								var item = ParseObject(data, ref pos);

								if (item == null || item.properties == null)
									break;

								list.Add(item);
							}
							pos++;
							entry.Add(list);
						}
						else
						{
							// Any other array is read element by element through readProp, keeping
							// only index 0 of each. An exception or an empty result ends the list.
							var list = new List<object>();
							while (data[pos] != ']')
							{
								var prop = new List<object>();
								try
								{
									readProp(prop, data, out var subtype, ref pos);
								}
								catch { }

								if (prop.Count <= 0)
									break;

								list.Add(prop[0]);
							}
							pos++;
							entry.Add(list);
						}
					}
					else
					{
						// A bare token runs until a ',', whitespace or the end of the text. In
						// "n": 42, the token is "42" and pos stops on the comma.
						int endPos;
						for (endPos = pos; endPos < data.Length; endPos++)
						{
							if (data[endPos] == ',' || Char.IsWhiteSpace(data[endPos]))
								break;
						}

						var value = data.Substring(pos, endPos - pos);
						pos = endPos;

						try
						{
							if (value == null)
							{
								entry.Add(value);
								type = JSONType.String;
							}
							else if (value == "undefined")
							{
								// "undefined" is kept as the literal string.
								entry.Add(value);
								type = JSONType.String;
							}
							else if (value == "true" || value == "false")
							{
								// Only the exact lowercase words become a bool.
								entry.Add(value == "true");
								type = JSONType.Boolean;
							}
							else if (value.Contains('.'))
							{
								// A token containing '.' is parsed as float, so "1.5" becomes 1.5f
								// with type Number.
								entry.Add(float.Parse(value));
								type = JSONType.Number;
							}
							else
							{
								// Any other token must parse as int. "null" fails here, so the
								// catch stores the raw text and type stays String from the first
								// line.
								entry.Add(int.Parse(value));
								type = JSONType.Number;
							}
						}
						catch
						{
							entry.Add(value);
						}
					}
				}
				else
				{
					// Any character other than ',' or ':' after a name is an error. ParseObject
					// and the array branch catch it.
					throw new Exception();
				}

				// Skips trailing separators so the next read starts at a token. At the end of the
				// text this throws IndexOutOfRangeException for the caller to catch.
				while (data[pos] == ',' || Char.IsWhiteSpace(data[pos]))
					pos++;
			}

			/// <summary>
			/// Decodes backslash escapes in one pass. A backslash only sets a flag, and the next
			/// character picks the output. A lone trailing backslash is dropped.
			/// </summary>
			public static string Unescape(string s)
			{
				if (s == null) { return null; }
				var sb = new StringBuilder(32);
				var len = s.Length;
				var i = 0;
				var seenBackSlash = false;
				while (i < len)
				{
					var ch = s[i];
					i++;
					if (seenBackSlash == false)
					{
						if (ch == '\\') { seenBackSlash = true; }
						else { sb.Append(ch); }
					}
					else
					{
						switch (ch)
						{
							case 'u':
							case 'U':
								var clen = (ch == 'u') ? 4 : 8;
								// Too few remaining characters or non-hex digits throw here. The
								// exception reaches the caller's catch.
								ch = (char)Convert.ToInt32(s.Substring(i, clen), 16);
								i += clen;
								sb.Append(ch);
								break;
							case 'r':
								sb.Append('\r');
								break;
							case 'n':
								sb.Append('\n');
								break;
							case 't':
								sb.Append('\t');
								break;
							case 'b':
								sb.Append('\b');
								break;
							case 'f':
								sb.Append('\f');
								break;
							case '\\':
								sb.Append('\\');
								break;
							case '\'':
								sb.Append('\'');
								break;
							case '"':
								sb.Append('"');
								break;
							// An unknown escape such as \/ outputs the character after the
							// backslash.
							default:
								sb.Append(ch);
								break;
						}
						seenBackSlash = false;
					}
				}
				return sb.ToString();
			}
		}

		/// <summary>
		/// Returns true only when the page was recognized and the labels were refreshed. LoadPage
		/// does not read the result.
		/// </summary>
		private bool BeginCheckVersion(string documentText)
		{
			BasicHtmlDocument document = new BasicHtmlDocument
			{
				Text = documentText,
			};

			// The element with the main layout id is what selects the page layout that
			// CheckVersionNewSite2 understands.
			if (document.GetElementById("ipsLayout_mainArea") != null)
			{
				var updateInfo = new UpdateInfo();
				if (CheckVersionNewSite2(document, updateInfo))
				{
					DisplayUpdateInfos(updateInfo);
					return true;
				}
			}
			else
			{
				CheckVersionOldSite(document);
			}

			return false;
		}

		/// <summary>
		/// Plain holder for one parse result. UpdateVersion stays null until set. HasNewVersion is
		/// set only on the form's availableVersion field.
		/// </summary>
		private class UpdateInfo
		{
			public bool HasNewVersion;
			public string UpdateName;
			public string UpdateUrl;
			public string SupportUrl;
			public DateTime UpdateDate;
			public Version UpdateVersion;
			public string ChangeLog;
		}

		private void CheckVersionOldSite(BasicHtmlDocument document)
		{

		}

		/// <summary>
		/// Same steps as CheckVersionNewSite2, except for how it locates the file-details list.
		/// That difference is commented below.
		/// </summary>
		private bool CheckVersionNewSite(BasicHtmlDocument document, UpdateInfo updateInfo)
		{
			//profilepic sections = profile pic

			//ipsLayout_mainArea ipsResponsive_pull ipsResponsive_showDesktop ipsResponsive_inlineBlock

			//section downloads.front.view.changeLog (div data-controller) = change log (navigate to <ul> and get the list item)
			//ipsType_pageTitle (heading) (child divs) = name and version
			//h1 - heading - there are two
			//tag_prefix = div that has the date - date, mod updated
			//ul class ipsToolList (ul) => parent contains the links class ipsPad
			//attached files changelog - of the last version - first - file info - time tag - datetime = date of publish
			try
			{
				var mainNode = document.GetElementById("ipsLayout_mainArea");
				if (mainNode == null)
					return false;

				string titleText;
				var h1 = mainNode.GetElementsByClassName("ipsType_pageTitle", true).FirstOrDefault();
				try
				{
					if (h1.GetElementsByClassName("ipsTag_prefix").Length > 0)
					{
						h1 = h1.Clone();
						foreach (var eleRemove in h1.GetElementsByClassName("ipsTag_prefix"))
						{
							eleRemove.Remove();
						}
					}
					if (h1 != null && h1.ChildCount > 0)
					{
						h1 = h1.Children.FirstOrDefault(k => k.ChildCount == 0) ?? h1;
					}
					titleText = h1.InnerText;
				}
				catch
				{
					return false;
				}

				var pos = titleText.IndexOf(" 1.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 2.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 3.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 4.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 5.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 6.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 7.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 8.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 9.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 10.", StringComparison.InvariantCulture);

				// test the name is valid
				if (!(titleText.IndexOf("Tray Importer", StringComparison.OrdinalIgnoreCase) != -1
						&& titleText.IndexOf("Mac", StringComparison.OrdinalIgnoreCase) == -1))
					return false;

				var prodname = pos == -1 ? titleText : titleText.Substring(0, (int)pos);
				updateInfo.UpdateName = prodname;

				string displayVer = null;

				try
				{
					if (pos != -1)
					{
						for (; Char.IsWhiteSpace(titleText[pos]); pos++)
						{

						}

						displayVer = titleText.Substring(pos).Split(' ')[0];
					}
				}
				catch
				{
					return false;
				}
				

				if (!string.IsNullOrWhiteSpace(displayVer))
				{
					Version displayVersion;
					if (!Version.TryParse(displayVer, out displayVersion))
						displayVersion = new Version();

					updateInfo.UpdateVersion = displayVersion;
				}
				else
				{
					return false;
				}

				// read panel at right with update information
				var pads = mainNode.GetElementsByClassName("ipsPad", true);
				if (pads != null)
				{
					try
					{
						// to get the the date - datetime attribute of the select time node
						BasicHtmlElement ipsLists;
						// When the first pad has that id, the details list comes from the fourth
						// pad; otherwise from the second. A missing pad throws, and the catch
						// leaves the date at its default.
						if ("cookieMonster".Equals(pads[0].Id, StringComparison.InvariantCultureIgnoreCase))
						{
							ipsLists = pads.Skip(3).FirstOrDefault().GetElementsByClassName("ipsDataList", true).FirstOrDefault();
						}
						else
						{
							ipsLists = pads.Skip(1).FirstOrDefault().GetElementsByClassName("ipsDataList", true).FirstOrDefault();
						}
						// Prefers the list item that holds a meta tag with itemprop dateModified,
						// and falls back to an LI whose cFileInfoData time is not from the cutoff
						// year.
						var lstItem = ipsLists.Children.FirstOrDefault(k =>
						{
							try
							{
								var tags = k.GetElementsByTagName("META", true);
								if (tags.Length == 0)
									return false;

								if (tags.FirstOrDefault(meta => meta.GetAttribute("itemprop") == "dateModified") != null)
									return true;
							}
							catch { }
							return false;
						});

						if (lstItem == null)
							lstItem = ipsLists.Children.FirstOrDefault(k =>
							{
								try
								{
									if ("LI".Equals(k.TagName, StringComparison.InvariantCultureIgnoreCase))
									{
										var cFileInfoData = k.Children.FirstOrDefault(child => child.ClassList.Contains("cFileInfoData"));
										if (cFileInfoData != null)
										{
											var fTag = cFileInfoData.GetElementsByTagName("TIME", true)
												.FirstOrDefault().GetAttribute("datetime");
											if (!fTag.StartsWith("2014"))
											{
												return true;
											}
										}
									}
								}
								catch { }
								return false;
							});
						if (!DateTime.TryParse(lstItem.GetElementsByTagName("TIME", true).FirstOrDefault().GetAttribute("datetime"), out var updDate))
							updDate = default(DateTime);
						updateInfo.UpdateDate = updDate;
					}
					catch
					{
						updateInfo.UpdateDate = default(DateTime);
					}

					// to get links of thanks and contact us
					string updateUri = null;
					string supportUri = null;
					var ipsToolList = pads.FirstOrDefault(k =>
					{
						var ulx = k.GetElementsByTagName("UL").FirstOrDefault();
						if (ulx != null && ulx.ClassList.Contains("ipsToolList", StringComparer.OrdinalIgnoreCase))
						{
							return true;
						}
						return false;
					});
					if (ipsToolList != null)
					{
						var toolList = ipsToolList.GetElementsByClassName("ipsToolList").FirstOrDefault();
						var itemlnk = toolList.GetElementsByTagName("A", true).FirstOrDefault();
						if (itemlnk != null)
						{
							if ("a".Equals(itemlnk.TagName, StringComparison.OrdinalIgnoreCase))
							{
								updateUri = itemlnk.GetAttribute("href");
							}
						}
						var supportLink = toolList.NextSibling;
						if (supportLink != null && "hr".Equals(supportLink.TagName, StringComparison.OrdinalIgnoreCase))
						{
							supportLink = supportLink.NextSibling;
						}
						if (supportLink != null)
						{
							if ("a".Equals(supportLink.TagName, StringComparison.OrdinalIgnoreCase))
							{
								supportUri = supportLink.GetAttribute("href");
							}
						}
					}

					if (updateUri != null)
					{
						updateInfo.UpdateUrl = updateUri;
						updateInfo.SupportUrl = supportUri;
					}
				}
				else
				{
					return false;
				}

				try
				{
					var changeLog = document.GetElementById("ipsLayout_mainArea")
						.GetElementsByTagName("ARTICLE", true).FirstOrDefault()
						.GetElementsByTagName("SECTION", true).FirstOrDefault(k => k.GetAttribute("data-controller")
							== "downloads.front.view.changeLog")
						.GetElementsByClassName("ipsType_richText", true);

					var ullist = changeLog.FirstOrDefault().GetElementsByTagName("UL").FirstOrDefault()
						?? changeLog.FirstOrDefault().GetElementsByTagName("DIV").FirstOrDefault();
					if (ullist != null)
					{
						var lstItems = ullist.GetElementsByTagName("LI");
						string logDesc = null;
						if (lstItems != null && lstItems.Length > 0)
						{
							var fmtbld = new StringBuilder(1024);
							foreach (var itmlist in lstItems)
							{
								var desc = itmlist.InnerText;
								if (!string.IsNullOrWhiteSpace(desc) && desc.IndexOf("----") == -1)
								{
									fmtbld.Append("- ");
								}
								fmtbld.AppendLine(desc);
							}
							fmtbld.Replace("• ", "");
							logDesc = fmtbld.ToString();
						}
						else if ("DIV".Equals(ullist.TagName, StringComparison.InvariantCultureIgnoreCase))
						{
							var uldiv = ullist;
							while (uldiv.FirstChild != null
								&& uldiv.FirstChild.ChildCount == 1)
							{
								uldiv = uldiv.FirstChild;
							}

							var fmtbld = new StringBuilder(1024);
							foreach (var child in uldiv.Children)
							{
								if (child.ChildCount > 0)
								{
									foreach (var nd in child.Children)
									{
										if (nd.TagName.ToLower() == "br")
										{
											fmtbld.AppendLine();
										}
										fmtbld.AppendLine(nd.InnerText);
									}
								}
								else
								{
									fmtbld.AppendLine(child.InnerText);
								}
							}

							fmtbld.Replace("-----• ", "-----" + Environment.NewLine + "- ");
							fmtbld.Replace("• ", "- ");

							logDesc = fmtbld.ToString();
						}

						updateInfo.ChangeLog = logDesc;
					}
				}
				catch (Exception)
				{

				}
			}
			catch
			{
				return false;
			}

			return true;
		}

		private bool CheckVersionNewSite2(BasicHtmlDocument document, UpdateInfo updateInfo)
		{
			//profilepic sections = profile pic

			//ipsLayout_mainArea ipsResponsive_pull ipsResponsive_showDesktop ipsResponsive_inlineBlock

			//section downloads.front.view.changeLog (div data-controller) = change log (navigate to <ul> and get the list item)
			//ipsType_pageTitle (heading) (child divs) = name and version
			//h1 - heading - there are two
			//tag_prefix = div that has the date - date, mod updated
			//ul class ipsToolList (ul) => parent contains the links class ipsPad
			//aside class ipspad class datalist  (file details)

			//attached files changelog - of the last version - first - file info - time tag - datetime = date of publish
			try
			{
				var mainNode = document.GetElementById("ipsLayout_mainArea");
				if (mainNode == null)
					return false;

				string titleText;
				// The page title is taken from the first element with the title class anywhere
				// under the main node.
				var h1 = mainNode.GetElementsByClassName("ipsType_pageTitle", true).FirstOrDefault();
				try
				{
					// Prefix tags are removed from a clone, so the parsed document itself is left
					// unchanged. The first child with no children of its own then supplies the
					// text.
					if (h1.GetElementsByClassName("ipsTag_prefix").Length > 0)
					{
						h1 = h1.Clone();
						foreach (var eleRemove in h1.GetElementsByClassName("ipsTag_prefix"))
						{
							eleRemove.Remove();
						}
					}
					if (h1 != null && h1.ChildCount > 0)
					{
						h1 = h1.Children.FirstOrDefault(k => k.ChildCount == 0) ?? h1;
					}
					titleText = h1.InnerText;
				}
				catch
				{
					return false;
				}

				// Looks for " N." with N from 1 to 10, in that order, and uses the first one
				// found. For a title "Name 1.4.2 (beta)", pos is the space before "1", the name
				// becomes "Name" and the version token "1.4.2".
				var pos = titleText.IndexOf(" 1.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 2.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 3.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 4.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 5.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 6.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 7.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 8.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 9.", StringComparison.InvariantCulture);
				if (pos == -1)
					pos = titleText.IndexOf(" 10.", StringComparison.InvariantCulture);

				// test the name is valid
				if (!(titleText.IndexOf("Tray Importer", StringComparison.OrdinalIgnoreCase) != -1
						&& titleText.IndexOf("Mac", StringComparison.OrdinalIgnoreCase) == -1))
					return false;

				// Without a version marker the whole title is used as the name, but displayVer
				// stays null, so the method returns false a few lines down.
				var prodname = pos == -1 ? titleText : titleText.Substring(0, (int)pos);
				updateInfo.UpdateName = prodname;

				string displayVer = null;

				try
				{
					if (pos != -1)
					{
						for (; Char.IsWhiteSpace(titleText[pos]); pos++)
						{

						}

						displayVer = titleText.Substring(pos).Split(' ')[0];
					}
				}
				catch
				{
					return false;
				}

				if (!string.IsNullOrWhiteSpace(displayVer))
				{
					Version displayVersion;
					// An unparsable token such as "1.4.2b" becomes version 0.0, which
					// DisplayUpdateInfos treats as unknown and shows as "--".
					if (!Version.TryParse(displayVer, out displayVersion))
						displayVersion = new Version();

					updateInfo.UpdateVersion = displayVersion;
				}
				else
				{
					return false;
				}

				// read panel at right with update information
				var pads = mainNode.GetElementsByClassName("ipsPad", true);

				// Pages without pad elements fall back to aside elements as the side panel.
				if (pads != null && pads.Length == 0)
				{
					pads = mainNode.GetElementsByTagName("aside", true);
				}

				if (pads != null && pads.Length > 0)
				{
					try
					{
						// to get the the date - datetime attribute of the select time node
						BasicHtmlElement ipsLists;
						// The date is read only when the first panel's tag name is exactly
						// "aside". Otherwise the exception thrown here is caught and the date
						// stays at its default.
						if (pads[0].TagName == "aside")
						{
							ipsLists = pads[0].GetElementsByClassName("ipsDataList", true).FirstOrDefault();
						}
						else
						{
							throw new System.IO.InvalidDataException("Can't find a node with class name 'ipsDataList.");
						}
						// Picks the first list item whose cFileInfoData time does not start with
						// the cutoff year. If none matches, the null result throws below and the
						// date stays at its default.
						var lstTimeEle = ipsLists.GetElementsByTagName("li").FirstOrDefault(k =>
						{
							try
							{
								var cFileInfoData = k.Children.FirstOrDefault(child => child.ClassList.Contains("cFileInfoData"));
								if (cFileInfoData != null)
								{
									var tags = cFileInfoData.GetElementsByTagName("TIME", true);
									if (tags != null && tags.Length > 0)
									{
										var fTag = tags.FirstOrDefault().GetAttribute("datetime");
										if (!fTag.StartsWith("2014"))
										{
											return true;
										}
									}
								}
							}
							catch { }
							return false;
						});

						// An unparsable datetime gives the default date, whose zero ticks
						// DisplayUpdateInfos shows as "--".
						if (!DateTime.TryParse(lstTimeEle.GetElementsByTagName("TIME", true).FirstOrDefault().GetAttribute("datetime"), out var updDate))
							updDate = default(DateTime);
						updateInfo.UpdateDate = updDate;
					}
					catch
					{
						updateInfo.UpdateDate = default(DateTime);
					}

					// to get links of thanks and contact us
					string updateUri = null;
					string supportUri = null;
					// Finds the first panel whose first UL has the tool-list class. Its first link
					// becomes the update URL. The element after the list, skipping one hr, gives
					// the support URL when it is a link.
					var ipsToolList = pads.FirstOrDefault(k =>
					{
						var ulx = k.GetElementsByTagName("UL").FirstOrDefault();
						if (ulx != null && ulx.ClassList.Contains("ipsToolList", StringComparer.OrdinalIgnoreCase))
						{
							return true;
						}
						return false;
					});
					if (ipsToolList != null)
					{
						var toolList = ipsToolList.GetElementsByClassName("ipsToolList").FirstOrDefault();
						var itemlnk = toolList.GetElementsByTagName("A", true).FirstOrDefault();
						if (itemlnk != null)
						{
							if ("a".Equals(itemlnk.TagName, StringComparison.OrdinalIgnoreCase))
							{
								updateUri = itemlnk.GetAttribute("href");
							}
						}
						var supportLink = toolList.NextSibling;
						if (supportLink != null && "hr".Equals(supportLink.TagName, StringComparison.OrdinalIgnoreCase))
						{
							supportLink = supportLink.NextSibling;
						}
						if (supportLink != null)
						{
							if ("a".Equals(supportLink.TagName, StringComparison.OrdinalIgnoreCase))
							{
								supportUri = supportLink.GetAttribute("href");
							}
						}
					}

					// Both URLs are stored only when an update link was found, so a support link
					// alone is never kept.
					if (updateUri != null)
					{
						updateInfo.UpdateUrl = updateUri;
						updateInfo.SupportUrl = supportUri;
					}
				}
				else
				{
					return false;
				}

				try
				{
					// Any missing node in this lookup chain throws and is swallowed. ChangeLog
					// stays null, but the method still returns true with the name, version and
					// date.
					var changeLog = document.GetElementById("ipsLayout_mainArea")
						.GetElementsByTagName("ARTICLE", true).FirstOrDefault()
						.GetElementsByTagName("SECTION", true).FirstOrDefault(k => k.GetAttribute("data-controller")
							== "downloads.front.view.changeLog")
						.GetElementsByClassName("ipsType_richText", true);

					// A UL is preferred; otherwise the first DIV inside the rich-text block is
					// used.
					var ullist = changeLog.FirstOrDefault().GetElementsByTagName("UL").FirstOrDefault()
						?? changeLog.FirstOrDefault().GetElementsByTagName("DIV").FirstOrDefault();
					if (ullist != null)
					{
						var lstItems = ullist.GetElementsByTagName("LI");
						string logDesc = null;
						if (lstItems != null && lstItems.Length > 0)
						{
							var fmtbld = new StringBuilder(1024);
							foreach (var itmlist in lstItems)
							{
								var desc = itmlist.InnerText;
								// Each non-blank item without a "----" separator gets "- " in
								// front, and "• " bullets are then removed. "• Fixed import"
								// becomes "- • Fixed import" and then "- Fixed import".
								if (!string.IsNullOrWhiteSpace(desc) && desc.IndexOf("----") == -1)
								{
									fmtbld.Append("- ");
								}
								fmtbld.AppendLine(desc);
							}
							fmtbld.Replace("• ", "");
							logDesc = fmtbld.ToString();
						}
						else if ("DIV".Equals(ullist.TagName, StringComparison.InvariantCultureIgnoreCase))
						{
							// Steps down through wrappers that have exactly one child. Then each
							// child, or each of its children, becomes one line, with an extra
							// blank line before a br.
							var uldiv = ullist;
							while (uldiv.FirstChild != null
								&& uldiv.FirstChild.ChildCount == 1)
							{
								uldiv = uldiv.FirstChild;
							}

							var fmtbld = new StringBuilder(1024);
							foreach (var child in uldiv.Children)
							{
								if (child.ChildCount > 0)
								{
									foreach (var nd in child.Children)
									{
										if (nd.TagName.ToLower() == "br")
										{
											fmtbld.AppendLine();
										}
										fmtbld.AppendLine(nd.InnerText);
									}
								}
								else
								{
									fmtbld.AppendLine(child.InnerText);
								}
							}

							// A separator run directly followed by a bullet is split, so "-----•
							// x" becomes "-----", a newline and "- x". Remaining bullets become "-
							// ".
							fmtbld.Replace("-----• ", "-----" + Environment.NewLine + "- ");
							fmtbld.Replace("• ", "- ");

							logDesc = fmtbld.ToString();
						}

						updateInfo.ChangeLog = logDesc;
					}
				}
				catch (Exception)
				{

				}
			}
			catch
			{
				return false;
			}

			return true;
		}

		private bool CheckVersionJSON(BasicHtmlDocument document, UpdateInfo updateInfo)
		{
			updateInfo = new UpdateInfo();
			var scriptNodes = document.All.FirstOrDefault(k =>
				"HEAD".Equals(k.TagName, StringComparison.InvariantCultureIgnoreCase))?
				.Children.Where(k => "SCRIPT".Equals(k.TagName, StringComparison.InvariantCultureIgnoreCase))
				.Where(k => k.GetAttribute("type") == "application/ld+json");
			var jsonList = new List<JSONObject>();
			foreach (var scriptNode in scriptNodes)
			{
				try
				{
					var json = new JSONParser();
					var jsonobj = json.Parse(scriptNode.InnerText);
					jsonList.Add(jsonobj);
					// A JSON string value is compared as a string, so only an @type written as a
					// quoted string can match.
					var objType = jsonobj["@type"];
					if (objType != null
						&& objType.value as string == "WebApplication")
					{
						Version v;
						if (Version.TryParse(jsonobj["softwareVersion"], out v))
						{
							updateInfo.UpdateVersion = v;
						}

						DateTime d;
						// The text is read as UTC and then converted to local time.
						// "10:00:00+02:00" becomes 08:00 UTC and is then shown in the local zone.
						if (DateTime.TryParse(jsonobj["dateModified"], null, DateTimeStyles.AdjustToUniversal, out d))
						{
							updateInfo.UpdateDate = d.ToLocalTime();
						}

						// Every key used here must be present. A missing key gives a null
						// JSONProp, and converting it throws; the catch then moves on to the next
						// script block.
						updateInfo.UpdateName = jsonobj["name"];
						updateInfo.UpdateUrl = jsonobj["url"];
						updateInfo.SupportUrl = jsonobj["sameAs"];
						updateInfo.ChangeLog = jsonobj["releaseNotes"];
						// Removes simple block tags and tabs from the notes, so "<p>Fixed</p>\t"
						// becomes "Fixed".
						updateInfo.ChangeLog = updateInfo.ChangeLog.Replace("<div>", "")
							.Replace("<p>", "").Replace("<br>", "").Replace("</div>", "")
							.Replace("</p>", "").Replace("\t", "").Trim();
						return true;
					}
				}
				catch (Exception)
				{
				}
			}

			return false;
		}

		/// <summary>
		/// Copies a parse result into availableVersion and the labels. It then decides whether an
		/// update exists and records that in UpdateSettings.
		/// </summary>
		private void DisplayUpdateInfos(UpdateInfo updateInfo)
		{
			availableVersion.UpdateName = updateInfo.UpdateName;
			availableVersion.UpdateUrl = updateInfo.UpdateUrl;

			lbLatestNameValue.Text = availableVersion.UpdateName;
			// The URL label is set even though the designer keeps it hidden.
			lbLatestUriValue.Text = availableVersion.UpdateUrl;
			// Version 0.0 from an unparsable title means unknown and is shown as "--".
			// CheckVersionNewSite2 returns true only after setting UpdateVersion, so it is never
			// null here.
			if (updateInfo.UpdateVersion.CompareTo(new Version()) != 0)
			{
				lbLatestVersionValue.Text = updateInfo.UpdateVersion.ToString();
				availableVersion.UpdateVersion = updateInfo.UpdateVersion;
			}
			else
			{
				lbLatestVersionValue.Text = "--";
				availableVersion.UpdateVersion = updateInfo.UpdateVersion;
			}

			// The default DateTime has zero ticks and is shown as "--".
			if (updateInfo.UpdateDate.Ticks > 0)
			{
				// Unlike OnLoad, the month name is not abbreviated here.
				var dformat = CultureInfo.CurrentUICulture.DateTimeFormat.LongDatePattern.Replace("dddd", "").Replace("ddd", "").Trim(',').Trim();
				lbLatestDateValue.Text = updateInfo.UpdateDate.ToString(dformat);
				availableVersion.UpdateDate = updateInfo.UpdateDate;
			}
			else
			{
				lbLatestDateValue.Text = "--";
				availableVersion.UpdateDate = default(DateTime);
			}

			var us = UpdateSettings.Default;
			// The flag is reset first, so a check that finds an equal or older version clears a
			// flag left by an earlier run.
			us.UpdateAvailable = false;
			// Found 1.5.0 against installed 1.4.2 compares as 1 and marks an update. Undefined
			// parts count as lower, so a found "1.5" against installed 1.5.0 compares as -1 and
			// does not.
			if (availableVersion.UpdateVersion.CompareTo(AppInfo.Version) == 1)
			{
				availableVersion.HasNewVersion = true;

				us.UpdateAvailable = true;
				us.UpdateDate = availableVersion.UpdateDate;
				us.UpdateVersion = availableVersion.UpdateVersion.ToString();

				// Same button and link state that OnLoad restores for a cached update.
				btnCheckUpdate.Enabled = false;
				btnUpdateNow.Enabled = true;
				lbSeeChanges.Visible = true;
			}
			// The time of the last check is stored whether or not a newer version was found.
			us.UpdateLastCheck = DateTime.Now;
		}
	}
}
