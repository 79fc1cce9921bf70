/*
 * Loads the application's string table once and serves localized strings by key; all callers share
 * one lazily created instance, built under a lock so concurrent first calls still create only one.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using System.Resources;
namespace Patroller2
{
	/// <summary>
	/// CResourceHandler
	/// </summary>
	public sealed class CResourceHandler
	{
		/// <summary>
		/// Volatile so the unlocked null check in Instance sees a fully assigned reference.
		/// </summary>
		private static volatile CResourceHandler	_instance;
		private static object						_syncRoot				= new Object();
		private CultureInfo							_ci;
		private ResourceManager						_rm;

		public static CResourceHandler Instance
		{
			get
			{
				if (_instance == null)
				{
					lock (_syncRoot)
					{
						// Second check inside the lock stops a thread that waited on the lock from
						// building a second instance.
						if (_instance == null)
							_instance = new CResourceHandler();
					}
				}
				return _instance;
			}
		}

		private CResourceHandler()
		{
			try
			{

				_rm						= new ResourceManager("Patroller2.AppResource", Assembly.GetExecutingAssembly());
			   // The stored culture is exposed through Culture but NameText does not pass it to
			   // the resource lookup.
			   _ci						= new CultureInfo(CultureInfo.CurrentUICulture.Name, true);
			}
			catch (NullReferenceException ex)
			{
				MessageBox.Show("CResourceHandler error: " + ex.Message);
			}
			catch (ArgumentNullException ex)
			{
				MessageBox.Show("CResourceHandler error: " + ex.Message);
			}
		}	
		public CultureInfo Culture
		{
			get
			{
				return _ci;
			}
		}		
		public string NameText(string name)
		{
			// Returns null when the key is absent from the resource table.
			string	t				= _rm.GetString(name);
			return t;
		}	

	}
}
