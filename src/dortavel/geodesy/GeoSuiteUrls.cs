/*
 * Joins one compile-time base URL with fixed relative paths to give absolute addresses for the
 * update, changelog and map pages.
 */
namespace dortavel.geodesy
{
	public static class GeoSuiteUrls
	{
		private const string DevBaseUrl = "https://dev-service.example";
		private const string ProdBaseUrl = "https://service.example";
		public const string EnvironmentName = "PROD";
		/// <summary>
		/// Every property below follows this constant, but EnvironmentName is separate and must be
		/// changed along with it.
		/// </summary>
		private const string EnvironmentBaseUrl = ProdBaseUrl;
		public static string UpdatesXml { get { return Build(EnvironmentBaseUrl, "/updates/updates.xml"); } }
		public static string Changelog { get { return Build(EnvironmentBaseUrl, "/updates/changelog.txt"); } }
		public static string Map { get { return Build(EnvironmentBaseUrl, "/map/map3.html"); } }
		public static string KmlMap { get { return Build(EnvironmentBaseUrl, "/map/map_kml.html"); } }

		private static string Build(string baseUrl, string relativePath)
		{
			return baseUrl.TrimEnd('/') + "/" + relativePath.TrimStart('/');
		}
	}
}
