/*
 * Converts between plain strings and SecureString; nothing is hashed. One method copies a secure
 * string through unmanaged memory into a managed string. The other builds a read-only SecureString
 * one character at a time.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

public static class PasswordHasher
{
    public static string ConvertToUnsecureString(this SecureString securePassword)
    {
        if (securePassword == null)
            throw new ArgumentNullException("securePassword");

        IntPtr unmanagedString = IntPtr.Zero;
        try
        {
            unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(securePassword);
            return Marshal.PtrToStringUni(unmanagedString);
        }
        finally
        {
            // Runs even if the copy fails, zeroing the unmanaged buffer before freeing it.
            Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
        }
    }

    public static SecureString ToSecureString(this string password)
    {
        if (password == null)
            throw new ArgumentNullException("password");

        SecureString securePassword = new SecureString();
        foreach (char c in password)
        {
            securePassword.AppendChar(c);
        }
        // Read-only, so callers cannot append to or modify the returned value.
        securePassword.MakeReadOnly();
        return securePassword;
    }
}
