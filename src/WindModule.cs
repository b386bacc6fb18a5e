/*
 * Checks properties of forms inside Access database files by driving hidden Access instances
 * through COM interop, and returns a pass/fail bool for each check. Most public methods open the
 * file at testObjPath and open the named form in design view. They then read one form, section or
 * control property and compare it either with a value passed in or with the same property read
 * from a second database (cretObjPath, crPath or userObjPath) through a second Access instance.
 * The accessApp field holds the test-file instance for the duration of one call, and CloseAccess
 * closes its database, quits with save-all and clears the field. Some methods catch every
 * exception and return false, while others let exceptions reach the caller.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Access;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Security.Cryptography;

namespace AccessHelper
{
    /// <summary>
    /// Each public check assigns accessApp at its start and clears it through CloseAccess at its
    /// end. Calls on one WindModule instance must therefore not run concurrently, since a second
    /// call would replace the field the first one still uses.
    /// </summary>
    public sealed class WindModule
    {
		#region 窗体属性读取
		/// <summary>
		/// Access instance opened on the file under test for the call in progress. It is set at the
		/// start of each check and reset to null by CloseAccess.
		/// </summary>
		private Microsoft.Office.Interop.Access.Application accessApp;

		/// <summary>
		/// Closes the current database and quits with acQuitSaveAll, which saves open objects
		/// instead of prompting, then drops the reference. The null check lets catch blocks call
		/// this even when no instance was assigned, and makes a second call a no-op.
		/// </summary>
		private void CloseAccess()
		{
			if (this.accessApp == null)
			{
				return;
			}
			this.accessApp.CloseCurrentDatabase();
			this.accessApp.Quit(AcQuitOption.acQuitSaveAll);
			// Clearing the field is what makes a repeated CloseAccess return early instead of
			// calling into an instance that has already quit.
			this.accessApp = null;
		}


		/// <summary>
		/// Passes when the footer section height of form para1 in testObjPath equals the footer
		/// height of the same-named form in cretObjPath.
		/// </summary>
		public bool Wind_WindFoot(string testObjPath, string cretObjPath, string para1) //窗体页脚
		{
			try
			{
				bool result = false;
				// The instance is hidden and has automation security forced off, so macros in the
				// file under test are disabled while the form is inspected. The same setup is
				// repeated in nearly every check below.
				this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
				{
					Visible = false,
					AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
				};
				this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
				// Opening in design view exposes the form's stored property values. The form must
				// exist in the file, otherwise OpenForm raises an error and control goes to the
				// catch block.
				this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
				// GetFooterHeight runs while accessApp is still open, so two Access instances
				// exist at once. The short section height is compared with the int the helper
				// returns; for example, 360 in both files gives true.
				if (this.accessApp.Forms[para1].Section[AcSection.acFooter].Height == this.GetFooterHeight(cretObjPath, para1))
				{
					result = true;
				}
				this.CloseAccess();
				return result;
			}
			catch
			{
				this.CloseAccess();
				DataBase.Kill();
				return false;
			}
		}


		/// <summary>
		/// Same flow as the footer check, but it reads the acHeader section and uses
		/// GetHeaderHeight for the reference value.
		/// </summary>
		public bool Wind_WindHead(string testObjPath, string cretObjPath, string para1) //窗体页眉
		{
			try
			{
				bool result = false;
				this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
				{
					Visible = false,
					AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
				};
				this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
				this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
				if (this.accessApp.Forms[para1].Section[AcSection.acHeader].Height == this.GetHeaderHeight(cretObjPath, para1))
				{
					result = true;
				}
				this.CloseAccess();
				return result;
			}
			catch
			{
				this.CloseAccess();
				DataBase.Kill();
				return false;
			}
		}

		/// <summary>
		/// Compares the form Caption with the caption of the same-named form in the reference file,
		/// using ordinal, case-sensitive string equality. On failure it returns false after
		/// CloseAccess, without calling DataBase.Kill.
		/// </summary>
		public bool Wind_WindLabel(string testObjPath, string cretObjPath, string para1)
		{
			try
			{
				bool result = false;
				this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
				{
					Visible = false,
					AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
				};
				this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
				this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
				if (this.accessApp.Forms[para1].Caption == this.GetCaption(cretObjPath, para1))
				{
					result = true;
				}
				this.CloseAccess();
				return result;
			}
			catch
			{
				this.CloseAccess();
				return false;
			}
		}

		/// <summary>
		/// Compares DatasheetBackColor, an int color value, with the reference file's value. This
		/// method has no exception handling, so Access errors reach the caller.
		/// </summary>
		public bool Wind_WindBackColor(string testObjPath, string cretObjPath, string para1)
		{
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			if (this.accessApp.Forms[para1].DatasheetBackColor == this.GetDatasheetBackColor(cretObjPath, para1))
			{
				result = true;
			}
			this.CloseAccess();
			return result;
		}




		/// <summary>
		/// Compares BorderStyle as an exact numeric code. The test side is a byte and the reference
		/// side is the same byte widened to int by GetBorderStyle.
		/// </summary>
		public bool Wind_WindFrame(string testObjPath, string cretObjPath, string para1)
		{
			try
			{
				bool result = false;
				this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
				{
					Visible = false,
					AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
				};
				this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
				this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
				if (this.accessApp.Forms[para1].BorderStyle == this.GetBorderStyle(cretObjPath, para1))
				{
					result = true;
				}
				this.CloseAccess();
				return result;
			}
			catch
			{
				this.CloseAccess();
				return false;
			}
		}


		/// <summary>
		/// Compares WindowHeight with GetWindowHeight for the reference file, both short values
		/// compared after widening. Errors are not caught here.
		/// </summary>
		public bool Wind_WindHeigth(string testObjPath, string cretObjPath, string para1)
		{
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			if (this.accessApp.Forms[para1].WindowHeight == this.GetWindowHeight(cretObjPath, para1))
			{
				result = true;
			}
			this.CloseAccess();
			return result;
		}

		/// <summary>
		/// Opens both databases side by side and compares the form Picture strings directly,
		/// instead of going through a Get helper. The reference instance is closed and quit before
		/// CloseAccess releases the test instance.
		/// </summary>
		public bool Wind_WindBackImage(string testObjPath, string cretObjPath, string para1)
		{
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			// The test form reference is kept while the second instance starts, so both forms are
			// live at the moment of comparison.
			Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[para1];
			Microsoft.Office.Interop.Access.Application application = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			application.OpenCurrentDatabase(cretObjPath, false, "");
			application.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form2 = application.Forms[para1];
			if (form.Picture == form2.Picture)
			{
				result = true;
			}
			application.CloseCurrentDatabase();
			application.Quit(AcQuitOption.acQuitSaveAll);
			this.CloseAccess();
			return result;
		}

		/// <summary>
		/// Same two-instance pattern as the picture check, comparing the PictureTiling flags of the
		/// two forms.
		/// </summary>
		public bool Wind_WindPicturePalette(string testObjPath, string cretObjPath, string para1)
		{
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[para1];
			Microsoft.Office.Interop.Access.Application application = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			application.OpenCurrentDatabase(cretObjPath, false, "");
			application.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form2 = application.Forms[para1];
			if (form.PictureTiling == form2.PictureTiling)
			{
				result = true;
			}
			application.CloseCurrentDatabase();
			application.Quit(AcQuitOption.acQuitSaveAll);
			this.CloseAccess();
			return result;
		}

		/// <summary>
		/// Same two-instance pattern, comparing the PictureAlignment values of the two forms.
		/// </summary>
		public bool Wind_WindPictureAlignment(string testObjPath, string cretObjPath, string para1)
		{
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[para1];
			Microsoft.Office.Interop.Access.Application application = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			application.OpenCurrentDatabase(cretObjPath, false, "");
			application.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form2 = application.Forms[para1];
			if (form.PictureAlignment == form2.PictureAlignment)
			{
				result = true;
			}
			application.CloseCurrentDatabase();
			application.Quit(AcQuitOption.acQuitSaveAll);
			this.CloseAccess();
			return result;
		}

		/// <summary>
		/// Looks for a control named para2, matched case-insensitively, in both forms. It passes
		/// when their StyleImageData values, read by name through reflection and turned into
		/// strings, are equal. If no control carries that name on either form, the result stays
		/// false.
		/// </summary>
		public bool Wind_ControlStyleImage(string testObjPath, string cretObjPath, string para1, string para2)
		{
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Controls controls = this.accessApp.Forms[para1].Controls;
			Microsoft.Office.Interop.Access.Application application = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			application.OpenCurrentDatabase(cretObjPath, false, "");
			application.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Controls controls2 = application.Forms[para1].Controls;
			foreach (Microsoft.Office.Interop.Access.Control control in controls)
			{
				if (control.Name.ToLower() == para2.ToLower())
				{
					foreach (Microsoft.Office.Interop.Access.Control control2 in controls2)
					{
						// The property is fetched by name on each control's runtime type and
						// compared through ToString with ordinal equality, so matching text counts
						// as matching data.
						if (control2.Name.ToLower() == para2.ToLower() && control.GetType().GetProperty("StyleImageData").GetValue(control, null).ToString() == control2.GetType().GetProperty("StyleImageData").GetValue(control2, null).ToString())
						{
							result = true;
							break;
						}
					}
					// Carries the inner break outward, so the scan of the test controls stops at
					// the first matched pair.
					if (result)
					{
						break;
					}
				}
			}
			application.CloseCurrentDatabase();
			application.Quit(AcQuitOption.acQuitSaveAll);
			this.CloseAccess();
			return result;
		}

		/// <summary>
		/// Opens the reference file in its own hidden instance and reads the footer section height
		/// of formName. It then closes and quits that instance and returns the short height as int.
		/// Each call starts and quits a full Access instance.
		/// </summary>
		private int GetFooterHeight(string path, string formName)
		{
			Microsoft.Office.Interop.Access.Application access = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			access.OpenCurrentDatabase(path, false, "");
			access.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			// The value is read into a local before CloseCurrentDatabase, since the form is no
			// longer reachable once the database is closed.
			short height = access.Forms[formName].Section[AcSection.acFooter].Height;
			access.CloseCurrentDatabase();
			access.Quit(AcQuitOption.acQuitSaveAll);
			return height;
		}
		//窗体页眉
		private int GetHeaderHeight(string path, string formName)
		{
			// Reads the reference header height the same way as the footer helper, but from the
			// acHeader section.
			Microsoft.Office.Interop.Access.Application access = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			access.OpenCurrentDatabase(path, false, "");
			access.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			short height = access.Forms[formName].Section[AcSection.acHeader].Height;
			access.CloseCurrentDatabase();
			access.Quit(AcQuitOption.acQuitSaveAll);
			return height;
		}

		/// <summary>
		/// Returns the reference form's caption. It is read before the database is closed for the
		/// same reason as in the height helpers.
		/// </summary>
		private string GetCaption(string path, string formName)
		{
			Microsoft.Office.Interop.Access.Application access = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			access.OpenCurrentDatabase(path, false, "");
			access.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			string caption = access.Forms[formName].Caption;
			access.CloseCurrentDatabase();
			access.Quit(AcQuitOption.acQuitSaveAll);
			return caption;
		}





		/// <summary>
		/// Returns the reference form's DatasheetBackColor for Wind_WindBackColor.
		/// </summary>
		private int GetDatasheetBackColor(string path, string formName)
		{
			Microsoft.Office.Interop.Access.Application access = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			access.OpenCurrentDatabase(path, false, "");
			access.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			int datasheetBackColor = access.Forms[formName].DatasheetBackColor;
			access.CloseCurrentDatabase();
			access.Quit(AcQuitOption.acQuitSaveAll);
			return datasheetBackColor;
		}


		/// <summary>
		/// Returns the byte BorderStyle widened to int, which Wind_WindFrame compares with the byte
		/// read from the test form.
		/// </summary>
		private int GetBorderStyle(string path, string formName)
		{
			Microsoft.Office.Interop.Access.Application access = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			access.OpenCurrentDatabase(path, false, "");
			access.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			byte borderStyle = access.Forms[formName].BorderStyle;
			access.CloseCurrentDatabase();
			access.Quit(AcQuitOption.acQuitSaveAll);
			return borderStyle;
		}

		/// <summary>
		/// Returns the reference WindowWidth for Wind_WindWidth.
		/// </summary>
		private int GetWindowWidth(string path, string formName)
		{
			Microsoft.Office.Interop.Access.Application access = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			access.OpenCurrentDatabase(path, false, "");
			access.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			short windowWidth = access.Forms[formName].WindowWidth;
			access.CloseCurrentDatabase();
			access.Quit(AcQuitOption.acQuitSaveAll);
			return windowWidth;
		}

		/// <summary>
		/// Returns the reference WindowHeight for Wind_WindHeigth.
		/// </summary>
		private int GetWindowHeight(string path, string formName)
		{
			Microsoft.Office.Interop.Access.Application access = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			access.OpenCurrentDatabase(path, false, "");
			access.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			short windowHeight = access.Forms[formName].WindowHeight;
			access.CloseCurrentDatabase();
			access.Quit(AcQuitOption.acQuitSaveAll);
			return windowHeight;
		}

		/// <summary>
		/// Passes when the test form's WindowWidth equals the reference form's WindowWidth.
		/// </summary>
		public bool Wind_WindWidth(string testObjPath, string cretObjPath, string para1)
		{
			// This check runs before any Access instance starts, so a null reference path fails at
			// once with ArgumentNullException instead of after the test file is opened.
			if (cretObjPath == null)
			{
				throw new ArgumentNullException("cretObjPath");
			}
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			if (this.accessApp.Forms[para1].WindowWidth == this.GetWindowWidth(cretObjPath, para1))
			{
				result = true;
			}
			this.CloseAccess();
			return result;
		}


		/// <summary>
		/// Passes when form para1 in testObjPath has a control whose name equals para2, ignoring
		/// case. For example, para2 "TxtName" matches a control named "txtname". Any error,
		/// including a missing form, returns false.
		/// </summary>
		public bool Wind_ControlExsit(string testObjPath, string para1, string para2)
		{
			try
			{
				bool result = false;
				this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
				{
					Visible = false,
					AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
				};
				this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
				this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
				foreach (Microsoft.Office.Interop.Access.Control control in this.accessApp.Forms[para1].Controls)
				{
					if (control.Name.ToLower() == para2.ToLower())
					{
						result = true;
						break;
					}
				}
				this.CloseAccess();
				return result;
			}
			catch
			{
				this.CloseAccess();
				return false;
			}
		}


		/// <summary>
		/// Passes only when Controls.Count equals para2 exactly. For example, a form holding 5
		/// controls passes for para2 = 5 and fails for 4 or 6.
		/// </summary>
		public bool Wind_ControlCount(string testObjPath, string cretObjPath, string para1, int para2)
		{
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			if (this.accessApp.Forms[para1].Controls.Count == para2)
			{
				result = true;
			}
			this.CloseAccess();
			return result;
		}

		/// <summary>
		/// Scans CurrentProject.AllForms without opening any form, and passes on the first entry
		/// whose name equals para ignoring case and whose type is acForm.
		/// </summary>
		public bool Wind_WindExsit(string testObjPath, string cretObjPath, string para)
		{
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			foreach (Microsoft.Office.Interop.Access.AccessObject accessObject in this.accessApp.CurrentProject.AllForms)
			{
				if (accessObject.Name.ToLower() == para.ToLower() && accessObject.Type == AcObjectType.acForm)
				{
					result = true;
					break;
				}
			}
			this.CloseAccess();
			return result;
		}

		/// <summary>
		/// Compares the form's MinMaxButtons setting, a byte widened for comparison with the int
		/// para2. Errors are swallowed and leave result false.
		/// </summary>
		public bool Wind_MinMaxButtons(string testObjPath, string userObjPath, string para1, int para2)
		{
			bool result = false;
			try
			{
				this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
				{
					Visible = false,
					AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
				};
				this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
				this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
				Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[para1];
				// The null test guards the value returned by the Forms indexer before the property
				// is read.
				if (form != null && form.MinMaxButtons == para2)
				{
					result = true;
				}
				this.CloseAccess();
			}
			catch
			{
				this.CloseAccess();
			}
			return result;
		}

		/// <summary>
		/// Compares ScrollBars of the test form with the same-named form in crPath. The reference
		/// file is opened only after the test form has been obtained.
		/// </summary>
		public bool Wind_ScrollBars(string testObjPath, string userObjPath, string para1, string para2, string crPath)
		{
			bool result = false;
			// Declared outside the try and set to null, so the catch block can quit the reference
			// instance only if it was actually created.
			Microsoft.Office.Interop.Access.Application application = null;
			try
			{
				this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
				{
					Visible = false,
					AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
				};
				this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
				this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
				Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[para1];
				if (form != null)
				{
					application = new Microsoft.Office.Interop.Access.ApplicationClass
					{
						Visible = false,
						AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
					};
					application.OpenCurrentDatabase(crPath, false, "");
					application.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
					Microsoft.Office.Interop.Access.Form form2 = application.Forms[para1];
					if (form.ScrollBars == form2.ScrollBars)
					{
						result = true;
					}
					application.CloseCurrentDatabase();
					application.Quit(AcQuitOption.acQuitSaveAll);
				}
				this.CloseAccess();
			}
			catch
			{
				// The null-conditional call skips Quit when the failure happened before the
				// reference instance existed.
				application?.Quit(AcQuitOption.acQuitSaveAll);
				this.CloseAccess();
			}
			return result;
		}

		/// <summary>
		/// Passes when form para1 has a control whose name equals para2 after both are trimmed. The
		/// match is case-sensitive, so " Sub1 " matches "Sub1" but not "sub1".
		/// </summary>
		public bool Wind_WindChild(string testObjPath, string userObjPath, string para1, string para2)
		{
			bool result = false;
			try
			{
				this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
				{
					Visible = false,
					AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
				};
				this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
				this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
				Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[para1];
				if (form != null)
				{
					foreach (Microsoft.Office.Interop.Access.Control control in form.Controls)
					{
						if (control.Name.Trim() == para2.Trim())
						{
							result = true;
							break;
						}
					}
				}
				this.CloseAccess();
			}
			catch
			{
				this.CloseAccess();
			}
			return result;
		}

		/// <summary>
		/// Like Wind_ControlExsit, but it opens userObjPath, trims only the stored control name,
		/// and compares case-sensitively with para2 as given. For example, a stored "btnOk "
		/// matches para2 "btnOk".
		/// </summary>
		public bool ControlExsit(string testObjPath, string userObjPath, string para1, string para2)
		{
			bool result = false;
			try
			{
				this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
				{
					Visible = false,
					AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
				};
				this.accessApp.OpenCurrentDatabase(userObjPath, false, "");
				this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
				foreach (Microsoft.Office.Interop.Access.Control control in this.accessApp.Forms[para1].Controls)
				{
					if (control.Name.Trim() == para2)
					{
						result = true;
						break;
					}
				}
				this.CloseAccess();
			}
			catch
			{
				this.CloseAccess();
			}
			return result;
		}

		/// <summary>
		/// Checks the AllForms list of userObjPath for an acForm entry whose trimmed name equals
		/// para exactly. Errors give false.
		/// </summary>
		public bool WindExsit(string testObjPath, string userObjPath, string para)
		{
			bool result = false;
			try
			{
				this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
				{
					Visible = false,
					AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
				};
				this.accessApp.OpenCurrentDatabase(userObjPath, false, "");
				foreach (Microsoft.Office.Interop.Access.AccessObject accessObject in this.accessApp.CurrentProject.AllForms)
				{
					if (accessObject.Name.Trim() == para && accessObject.Type == AcObjectType.acForm)
					{
						result = true;
						break;
					}
				}
				this.CloseAccess();
			}
			catch
			{
				this.CloseAccess();
			}
			return result;
		}

		/// <summary>
		/// Control count check against the form in userObjPath. The return in the catch block gives
		/// the same false that result already holds.
		/// </summary>
		public bool ControlCount(string testObjPath, string userObjPath, string para1, int para2)
		{
			bool result = false;
			try
			{
				this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
				{
					Visible = false,
					AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
				};
				this.accessApp.OpenCurrentDatabase(userObjPath, false, "");
				this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
				if (this.accessApp.Forms[para1].Controls.Count == para2)
				{
					result = true;
				}
				this.CloseAccess();
			}
			catch
			{
				this.CloseAccess();
				return false;
			}
			return result;
		}

		/// <summary>
		/// Passes when control para2 exists on form para1 and its RowSource, after lowercasing,
		/// equals para3. para3 is not lowercased, so only an all-lowercase para3 can match. For
		/// example, RowSource "SELECT * FROM T" becomes "select * from t".
		/// </summary>
		public bool ControlSource(string testObjPath, string para1, string para2, string para3)
		{
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[para1];
			// ContainsControl matches names case-sensitively. A missing control closes Access and
			// returns false before the Controls indexer is used.
			if (!this.ContainsControl(form.Controls, para2))
			{
				this.CloseAccess();
				return false;
			}
			object instance = form.Controls[para2];
			// The property list is scanned to confirm that RowSource exists on the control's
			// runtime type before it is read. Controls without that property leave result false.
			PropertyInfo[] properties = instance.GetType().GetProperties();
			foreach (PropertyInfo propertyInfo in properties)
			{
				if (propertyInfo.Name == "RowSource" && instance.GetType().GetProperty("RowSource").GetValue(instance, null).ToString().ToLower() == para3)
				{
					result = true;
					break;
				}
			}
			this.CloseAccess();
			return result;
		}

		/// <summary>
		/// Collects every control name into a list and tests membership with ordinal,
		/// case-sensitive equality. An empty collection yields false.
		/// </summary>
		private bool ContainsControl(Microsoft.Office.Interop.Access.Controls controls, string name)
		{
			List<string> list = new List<string>();
			foreach (Microsoft.Office.Interop.Access.Control control in controls)
			{
				list.Add(control.Name);
			}
			return list.Contains(name);
		}

		/// <summary>
		/// Passes when control para2 exists on form para1 in both files and the two Enabled values,
		/// compared as lowercased strings, are equal. The reference file crpath is opened only once
		/// the Enabled property has been found on the test control.
		/// </summary>
		public bool ControlEnable(string testObjPath, string para1, string para2, string para3, string crpath)
		{
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[para1];
			List<string> list = new List<string>();
			foreach (Microsoft.Office.Interop.Access.Control control in form.Controls)
			{
				list.Add(control.Name);
			}
			// An exact, case-sensitive name check done inline, the same test ContainsControl
			// performs.
			if (!list.Contains(para2))
			{
				this.CloseAccess();
				return false;
			}
			object instance = form.Controls[para2];
			PropertyInfo[] properties = instance.GetType().GetProperties();
			foreach (PropertyInfo propertyInfo in properties)
			{
				if (propertyInfo.Name == "Enabled")
				{
					Microsoft.Office.Interop.Access.Application application = new Microsoft.Office.Interop.Access.ApplicationClass
					{
						Visible = false,
						AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
					};
					application.OpenCurrentDatabase(crpath, false, "");
					application.DoCmd.OpenForm(para1, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
					Microsoft.Office.Interop.Access.Form form2 = application.Forms[para1];
					// The reference control is looked up directly by para2, so it must exist on
					// the reference form; otherwise the indexer throws out of this method.
					object instance2 = form2.Controls[para2];
					foreach (PropertyInfo propertyInfo2 in instance2.GetType().GetProperties())
					{
						// Lowercasing both ToString results makes boolean text such as "True" and
						// "true" compare equal.
						if (propertyInfo2.Name == "Enabled" && instance.GetType().GetProperty("Enabled").GetValue(instance, null).ToString().ToLower() == instance2.GetType().GetProperty("Enabled").GetValue(instance2, null).ToString().ToLower())
						{
							result = true;
							break;
						}
					}
					// The reference instance is quit after the single comparison. The following
					// break then stops the outer property scan once a match is found.
					application.CloseCurrentDatabase();
					application.Quit(AcQuitOption.acQuitSaveAll);
					if (result)
					{
						break;
					}
				}
			}
			this.CloseAccess();
			return result;
		}

		/// <summary>
		/// Checks tab order: controls is a comma-separated list of control names, and each must
		/// have a TabIndex equal to its position in the list. For example, "txtA,txtB,btnOk" passes
		/// only when those TabIndex values are 0, 1 and 2. The result starts as true and turns
		/// false on any mismatch, but the remaining names are still checked.
		/// </summary>
		public bool ControlTabIndex(string testObjPath, string formName, string controls)
		{
			bool result = true;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[formName];
			// Splitting on ',' alone keeps surrounding spaces, so "a, b" looks up a control named
			// " b". Every listed name must exist, or the indexer throws.
			string[] names = controls.Split(new char[]
			{
				','
			});
			for (int i = 0; i < names.Length; i++)
			{
				object instance = form.Controls[names[i]];
				PropertyInfo[] properties = instance.GetType().GetProperties();
				foreach (PropertyInfo propertyInfo in properties)
				{
					if (propertyInfo.Name == "TabIndex")
					{
						// Both sides are decimal strings, such as "2" against i = 2. ToLower has
						// no effect on digits.
						if (instance.GetType().GetProperty("TabIndex").GetValue(instance, null).ToString().ToLower() != i.ToString())
						{
							result = false;
						}
						break;
					}
				}
			}
			this.CloseAccess();
			return result;
		}

		/// <summary>
		/// Passes only when RecordSource, Filter and OrderBy all equal the values on the same-named
		/// form in crPath, each compared as an ordinal string.
		/// </summary>
		public bool ControlSourceTable(string testObjPath, string formName, string dataSource, string filter, string sort, string crPath)
		{
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[formName];
			// The reference instance is created with default settings, without the hidden window
			// or forced automation security set on the test instance.
			Microsoft.Office.Interop.Access.Application application = new Microsoft.Office.Interop.Access.ApplicationClass();
			application.OpenCurrentDatabase(crPath, false, "");
			application.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form2 = application.Forms[formName];
			if (form.RecordSource == form2.RecordSource && form.Filter == form2.Filter && form.OrderBy == form2.OrderBy)
			{
				result = true;
			}
			application.CloseCurrentDatabase();
			application.Quit(AcQuitOption.acQuitSaveAll);
			this.CloseAccess();
			return result;
		}

		/// <summary>
		/// Reads enable as yes/no: "yes" in any case, or "是", means the form must show navigation
		/// buttons. Any other text, such as "no" or "true", expects them hidden.
		/// </summary>
		public bool ControlNavigator(string testObjPath, string formName, string enable)
		{
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[formName];
			bool expected = enable.ToLower() == "yes" || enable == "是";
			if (form.NavigationButtons == expected)
			{
				result = true;
			}
			this.CloseAccess();
			return result;
		}

		public bool TableAllowAdditions(string testObjPath, string formName, string allowAdd)
		{
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			// This form is opened in normal form view rather than design view, unlike most checks
			// in this class.
			this.accessApp.DoCmd.OpenForm(formName, AcFormView.acNormal, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[formName];
			// Same yes/no reading as ControlNavigator. "是" is tested first, and a null allowAdd
			// throws on ToLower.
			bool expected = allowAdd == "是" || allowAdd.ToLower() == "yes";
			if (form.AllowAdditions == expected)
			{
				result = true;
			}
			this.CloseAccess();
			return result;
		}

		/// <summary>
		/// Passes when the form's FilterOn flag matches the yes/no reading of filterOn.
		/// </summary>
		public bool TableFilterOn(string testObjPath, string formName, string filterOn)
		{
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[formName];
			bool expected = filterOn == "是" || filterOn.ToLower() == "yes";
			if (form.FilterOn == expected)
			{
				result = true;
			}
			this.CloseAccess();
			return result;
		}

		/// <summary>
		/// Compares RecordSelectors of the two forms, each opened in form view. The reference
		/// instance uses default Access settings. Any error closes the test instance, calls
		/// DataBase.Kill and returns false.
		/// </summary>
		public bool TableRecordSelectors(string testObjPath, string formName, string allowAdd, string cretObjPath)
		{
			bool result = false;
			try
			{
				this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
				{
					Visible = false,
					AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
				};
				this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
				this.accessApp.DoCmd.OpenForm(formName, AcFormView.acNormal, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
				Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[formName];
				Microsoft.Office.Interop.Access.Application application = new Microsoft.Office.Interop.Access.ApplicationClass();
				application.OpenCurrentDatabase(cretObjPath, false, "");
				application.DoCmd.OpenForm(formName, AcFormView.acNormal, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
				Microsoft.Office.Interop.Access.Form form2 = application.Forms[formName];
				if (form.RecordSelectors == form2.RecordSelectors)
				{
					result = true;
				}
				// The test instance is released before the reference one here, the reverse of the
				// order used in the picture checks.
				this.CloseAccess();
				application.CloseCurrentDatabase();
				application.Quit(AcQuitOption.acQuitSaveAll);
			}
			catch
			{
				this.CloseAccess();
				DataBase.Kill();
			}
			return result;
		}

		/// <summary>
		/// The property compared is AllowFormView. The tested form is in design view and the
		/// reference form in form view.
		/// </summary>
		public bool TableAllowFormView(string testObjPath, string formName, string allowAdd, string cretObjPath)
		{
			// Only the test instance sets forced-off automation security; the reference instance
			// is given only Visible = false. Errors in this method are not caught.
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[formName];
			Microsoft.Office.Interop.Access.Application application = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false
			};
			application.OpenCurrentDatabase(cretObjPath, false, "");
			application.DoCmd.OpenForm(formName, AcFormView.acNormal, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form2 = application.Forms[formName];
			if (form.AllowFormView == form2.AllowFormView)
			{
				result = true;
			}
			this.CloseAccess();
			application.CloseCurrentDatabase();
			application.Quit(AcQuitOption.acQuitSaveAll);
			return result;
		}

		/// <summary>
		/// The property compared is SplitFormSplitterBar of the two forms.
		/// </summary>
		public bool TableSplitFormSplitterBar(string testObjPath, string formName, string allowAdd, string cretObjPath)
		{
			// Both forms open in design view, and the reference instance is quit before
			// CloseAccess releases the test one. Errors are not caught.
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[formName];
			Microsoft.Office.Interop.Access.Application application = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			application.OpenCurrentDatabase(cretObjPath, false, "");
			application.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form2 = application.Forms[formName];
			if (form.SplitFormSplitterBar == form2.SplitFormSplitterBar)
			{
				result = true;
			}
			application.CloseCurrentDatabase();
			application.Quit(AcQuitOption.acQuitSaveAll);
			this.CloseAccess();
			return result;
		}

		/// <summary>
		/// The record source text must equal recordSource exactly and case-sensitively.
		/// </summary>
		public bool TableRecordSource(string testObjPath, string formName, string recordSource)
		{
			// Reads only the test form; no reference file is opened, and the expected value comes
			// from the caller.
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			if (this.accessApp.Forms[formName].RecordSource == recordSource)
			{
				result = true;
			}
			this.CloseAccess();
			return result;
		}

		/// <summary>
		/// Passes when the form's CloseButton flag matches the yes/no reading of closeButton. A
		/// null closeButton throws on ToLower once the "是" test fails.
		/// </summary>
		public bool TableCloseButton(string testObjPath, string formName, string closeButton)
		{
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[formName];
			bool expected = closeButton == "是" || closeButton.ToLower() == "yes";
			if (form.CloseButton == expected)
			{
				result = true;
			}
			this.CloseAccess();
			return result;
		}

		/// <summary>
		/// Passes when the form's ControlBox flag matches the yes/no reading of controlBox, using
		/// the same rules as TableCloseButton.
		/// </summary>
		public bool TableControlBox(string testObjPath, string formName, string controlBox)
		{
			bool result = false;
			this.accessApp = new Microsoft.Office.Interop.Access.ApplicationClass
			{
				Visible = false,
				AutomationSecurity = Microsoft.Office.Core.MsoAutomationSecurity.msoAutomationSecurityForceDisable
			};
			this.accessApp.OpenCurrentDatabase(testObjPath, false, "");
			this.accessApp.DoCmd.OpenForm(formName, AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
			Microsoft.Office.Interop.Access.Form form = this.accessApp.Forms[formName];
			bool expected = controlBox == "是" || controlBox.ToLower() == "yes";
			if (form.ControlBox == expected)
			{
				result = true;
			}
			this.CloseAccess();
			return result;
		}
		#endregion 窗体属性读取
	}
}
