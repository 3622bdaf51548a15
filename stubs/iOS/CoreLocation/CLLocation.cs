// Stand-in for CoreLocation's CLLocation and CLLocationCoordinate2D: a position on the earth.
using Foundation;

namespace CoreLocation
{
	public struct CLLocationCoordinate2D
	{
		public double Latitude;
		public double Longitude;
		public CLLocationCoordinate2D(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
		public override string ToString() { return "(" + Latitude + ", " + Longitude + ")"; }
	}

	public class CLLocation : NSObject
	{
		public CLLocation(double latitude, double longitude) { Coordinate = new CLLocationCoordinate2D(latitude, longitude); }
		public CLLocationCoordinate2D Coordinate { get; }
		/// <summary>
		/// Prints only the coordinates, where CoreLocation's description also includes accuracy and
		/// timestamp.
		/// </summary>
		public override string ToString() { return "<" + Coordinate.Latitude + "," + Coordinate.Longitude + ">"; }
	}
}
