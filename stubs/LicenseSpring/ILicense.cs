// Stand-in for the LicenseSpring SDK: a licence as the SDK hands it over.
namespace LicenseSpring
{
    public interface ILicense
    {
    }
}
