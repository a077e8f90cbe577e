/// <summary>
/// GPS location; the device's can't be had, so it is the one set in the stub's fields.
/// </summary>
public class StubGPSLocationModel : AbstractStubLocationModel, GPSLocationModel
{
}
