// Stand-in for the LicenseSpring SDK: the exceptions its licence checks throw.
using System;

namespace LicenseSpring
{
    public class LicenseSpringException : Exception
    {
        public LicenseSpringException(string message) : base(message) { }
    }

    public class LicenseStateException : LicenseSpringException
    {
        public LicenseStateException(string message) : base(message) { }
    }

    public class SignatureMismatchException : LicenseSpringException
    {
        public SignatureMismatchException(string message) : base(message) { }
    }

    public class LicenseServerException : LicenseSpringException
    {
        public LicenseServerException(string message) : base(message) { }
    }

    public class ApiKeyException : LicenseSpringException
    {
        public ApiKeyException(string message) : base(message) { }
    }

    public class NetworkException : LicenseSpringException
    {
        public NetworkException(string message) : base(message) { }
    }

    public class DeviceNotLicensedException : LicenseSpringException
    {
        public DeviceNotLicensedException(string message) : base(message) { }
    }

    public class DateTimeCheatingException : LicenseSpringException
    {
        public DateTimeCheatingException(string message) : base(message) { }
    }
}
