// Stand-in for the LicenseSpring SDK: a licence as the SDK hands it over.
using System;

namespace LicenseSpring
{
    public interface ILicense
    {
        bool IsValid();

        void LocalCheck();

        void Check();

        DateTime LastCheckDate();

        string Key();
    }
}
