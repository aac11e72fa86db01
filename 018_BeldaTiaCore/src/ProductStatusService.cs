using System;
using System.ComponentModel.Composition;
using Microsoft.Win32;
using System.Net;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using System.Text.RegularExpressions;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Core
{
	/// <summary>
	/// Reads the installed version from the registry and compares it with the vendor's build list,
	/// downloaded through a proxy.
	/// </summary>
	[ErrorBehavior( typeof( ErrorHandler ) )]
	public class ProductStatusService : IProductStatusService
	{
		/// <summary>
		/// Gets or sets the general settings object.
		/// </summary>
		/// 
		/// <value>The general settings object.</value>
		[Import]
		public IGeneralSettings GeneralSettings { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public ProductStatusService()
		{
			try
			{
				CatalogManager.Instance.ComposeParts( this );
			}
			catch( Exception exception )
			{
				Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
										"Failed to initialize ProductStatusService {0}", exception );

				throw;
			}
		}
		
		/// <summary>
		/// Gets the status of the product.
		/// </summary>
		/// 
		/// <returns>The <see cref="ProductStatus"/> element containing product's status.</returns>
		public ProductStatus GetProductStatus()
		{
			using( new ActivityTracerScope( Log.Trace, "Get product status" ) )
			{
				try
				{
					string bookmarksUrl = "http://builds.example/Buildscheck/latestbuilds.dat";
					// Calling Equals on the result throws if the WMonVer value or its key is
					// missing, so a missing key makes the whole status call fail.
					bool isProxyVersion = RegistryHelper.GetValue<string>(
						"SOFTWARE\\LANDETRO\\WebMonitor", "WMonVer",
						( value ) => Convert.ToString( value ) )
							.Equals( "net", StringComparison.InvariantCultureIgnoreCase );
					string currentBuildVersion = RegistryHelper.GetValue<string>(
						"SOFTWARE\\LANDETRO\\WebMonitor", "Build",
						( value ) => Convert.ToString( value ) );
					string currentProductVersion = RegistryHelper.GetValue<string>(
						"SOFTWARE\\LANDETRO\\WebMonitor", "ProductVersion",
						( value ) => Convert.ToString( value ) );
					int currentMajorBuildVersion = 0;
					// Only the part before the first dot counts; "9.1.2" gives 9, and anything
					// that does not parse leaves it at 0, which makes any listed major count as
					// newer.
					int.TryParse( currentProductVersion.Split( '.' ).FirstOrDefault(), out currentMajorBuildVersion );

					string UpdateProxyIP = RegistryHelper.GetValue<string>(
						"SOFTWARE\\LANDETRO\\WebMonitor\\Updates(AdminsOnly)", "UpdateProxyIP",
						( value ) => Convert.ToString( value ) );
					string UpdateProxyPort = RegistryHelper.GetValue<string>(
						"SOFTWARE\\LANDETRO\\WebMonitor\\Updates(AdminsOnly)", "UpdateProxyPORT",
						( value ) => Convert.ToString( value ) );
					string UpdateUser = RegistryHelper.GetValue<string>(
						"SOFTWARE\\LANDETRO\\WebMonitor\\Updates(AdminsOnly)", "UpdateUser",
						( value ) => Convert.ToString( value ) );
					string UpdatePassword = RegistryHelper.GetValue<string>(
						"SOFTWARE\\LANDETRO\\WebMonitor\\Updates(AdminsOnly)", "UpdatePassword",
						( value ) => Convert.ToString( value ) );

					// proxy server
					if( string.IsNullOrWhiteSpace( UpdateProxyIP ) )
					{
						// The port is replaced only when the IP is blank; a configured IP keeps
						// whatever port is stored, even an empty one.
						UpdateProxyIP = "127.0.0.1";
						UpdateProxyPort = "8080";
					}
					WebProxy proxy = new WebProxy( string.Format( "http://{0}:{1}",
												UpdateProxyIP, UpdateProxyPort ) );
					// network credentials
					if( string.IsNullOrWhiteSpace( UpdateUser ) )
					{
						// With no configured user, the process's own network credentials are used
						// to authenticate to the proxy.
						proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
					}
					else
					{
						proxy.Credentials = new NetworkCredential( UpdateUser, UpdatePassword );
					}
					// web client to download the bookmarks file
					WebClient webClient = new WebClient();
					webClient.Proxy = proxy;
					webClient.UseDefaultCredentials = true;

					// Lines are split on both CR and LF with empty entries removed, so both CRLF
					// and bare LF files work.
					var bookmark = webClient.DownloadString( bookmarksUrl )
							.Split( "\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries )
							.Where(p =>
							{
								// This one listed build line is always skipped, before the edition
								// filter runs.
								if( p.StartsWith( "WMON09_NET=20100324", StringComparison.InvariantCultureIgnoreCase ) ) return false;
								// The "net" edition only looks at WMON lines, other editions only
								// at BELDATIA lines. A WMON line also starts with neither, so the
								// two sets do not overlap.
								if( isProxyVersion ) return p.StartsWith( "WMON", StringComparison.InvariantCultureIgnoreCase );
								else return p.StartsWith( "BELDATIA", StringComparison.InvariantCultureIgnoreCase );
							})
							.Select( p =>
							{
								int major = 0;
								string minor = string.Empty;

								// When the line does not match, major stays 0 and minor is empty.
								// For "wmon10_net=20120115" the result is (10, "20120115").
								var m = Regex.Match( p.ToLower(),
												  ( isProxyVersion ? @"wmon(\d+)_net=(\d+)" : @"beldatia(\d+)=(\d+)" ) );

								int.TryParse( m.Groups[1].Value, out major );
								minor = m.Groups[2].Value;
								return Tuple.Create( major, minor );
							} )
							.OrderByDescending( p => p.Item1 )
							.FirstOrDefault();

					// The first four characters of the build date, the year, name the product;
					// "20120115" gives "LANDETRO WebMonitor 2012". With no matching line, bookmark
					// is null and this throws.
					string productVersion = string.Format( "LANDETRO WebMonitor {0}", bookmark.Item2.Substring( 0, 4 ) );

					return new ProductStatus
					{
						NewBuildAvailable = bookmark.Item1 > currentMajorBuildVersion ||
											CompareMinorVersions( bookmark.Item2, currentBuildVersion ),
						NewBuildIsMajor = bookmark.Item1 > currentMajorBuildVersion,
						NewBuildProductVersion = productVersion,
						NewBuildUrl = GetBuyNowLink(),
						NewBuildVersion = bookmark.Item2
					};
				}
				catch( Exception exception )
				{
					Log.Trace.TraceEvent( System.Diagnostics.TraceEventType.Warning, 0,
											"Failed to get product status {0}", exception );

					throw;
				}
			}
		}
		
		/// <summary>
		/// A minor version is a yyyyMMdd date string, and comparing the parsed dates decides which
		/// is newer.
		/// </summary>
		private bool CompareMinorVersions( string latestMinor, string currentMinor )
		{
			return GetMinorDate( latestMinor ) > GetMinorDate( currentMinor );
		}
		
		private DateTime GetMinorDate( string minor )
		{
			try
			{
				int year = int.Parse( minor.Substring( 0, 4 ) );
				int month = int.Parse( minor.Substring( 4, 2 ) );
				int day = int.Parse( minor.Substring( 6, 2 ) );
				return new DateTime( year, month, day );
			}
			catch
			{
				// A string that is too short or does not parse becomes MinValue, so it is never
				// newer, and any valid latest date beats an unparseable current one.
				return DateTime.MinValue;
			}
		}
		
		/// <summary>
		/// Gets the new product's version shop link.
		/// </summary>
		/// 
		/// <returns>The new product's version shop link.</returns>
		private string GetBuyNowLink()
		{
			try
			{
				string ecomRedirectorURL = GetEcomRedirectorURL();
				string productID = "BELDATIA";
				// Trim throws if the registry value is missing, so only an empty or blank stored
				// URL falls back to the default shop address.
				if( ecomRedirectorURL.Trim() == string.Empty )
				{
					ecomRedirectorURL = "https://shop.example/link/entry.aspx";
				}
				if( GetWMonVersion().Equals( "net", StringComparison.InvariantCultureIgnoreCase ) )
				{
					productID = "WEBMONNET";
				}

				// The product's unique registry ID goes into the iid parameter, and the edition
				// goes into pid.
				return string.Format( "{0}?page=shop&iid={1}&pid={2}&lid=en&vid=7&pfb=32",
									ecomRedirectorURL, GetProductUniqueID(), productID );
			}
			catch( Exception )
			{
				throw;
			}
		}

		/// <summary>
		/// Gets the product's ID.
		/// </summary>
		/// 
		/// <returns>The product's ID.</returns>
		private string GetProductUniqueID()
		{
			return RegistryHelper.GetValue<string>(
				"SOFTWARE\\LANDETRO\\WebMonitor", "ID",
				( value ) => Convert.ToString( value ) );
		}

		/// <summary>
		/// Gets the preffix of the shop URL.
		/// </summary>
		/// 
		/// <returns>The preffix of the shop URL.</returns>
		private string GetEcomRedirectorURL()
		{
			return RegistryHelper.GetValue<string>(
				"SOFTWARE\\LANDETRO\\WebMonitor", "EcomRedirectorURL",
				( value ) => Convert.ToString( value ) );
		}
		
		/// <summary>
		/// Get the version name.
		/// </summary>
		/// 
		/// <returns>The version name.</returns>
		private string GetWMonVersion()
		{
			return RegistryHelper.GetValue<string>(
				"SOFTWARE\\LANDETRO\\WebMonitor", "WMonVer",
				( value ) => Convert.ToString( value ) );
		}

		#region RegistryHelper class definition
		public static class RegistryHelper
		{
			/// <summary>
			/// Gets a value from the system registry.
			/// </summary>
			/// 
			/// <typeparam name="T">The type of the return value.</typeparam>
			/// <param name="key">The key path.</param>
			/// <param name="subKey">The subkey name.</param>
			/// <param name="converter">The value converter.</param>
			/// 
			/// <returns>The value from the registry or the default type's value if the registry key doesn't exist.</returns>
			public static T GetValue<T>( string key, string subKey, Func<object, T> converter )
			{
				try
				{
					using( var k = Registry.LocalMachine.OpenSubKey( key, false ) )
					{
						if( k != null )
						{
							var value = k.GetValue( subKey );
							// When the key exists, the converter also gets a null value for a
							// missing name; Convert.ToString then turns it into null.
							return converter( value );
						}
						else
							return default( T );
					}
				}
				catch
				{
					throw;
				}
			}
		} 
		#endregion
	}
}
