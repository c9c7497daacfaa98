/*
 * Declares two status enums and an interface whose implementers log in to return an SQL connection
 * string and report a nullable license end date.
 */
using System;
using System.Net.Mail;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
namespace CalteTo
{
    public enum ClientStatEnum
    {
        None,
        SomeError,
        AllOK,
        /// <summary>
        /// Ok and ServerNotWorking are aliases: Ok has AllOK's value 2 and ServerNotWorking has
        /// SomeError's value 1, so each compares equal to its partner.
        /// </summary>
        Ok = AllOK,
        ServerNotWorking = SomeError
    }
    public enum ArduinoSdState
    {
        Unknown,
        Failed,
        Initialized,
        InvalidState,
    }
    public interface ICSBehereSrvConnectionBase
    {
        string LoginAndGetSqlConnectionString();
        DateTime? LicenseValidTo();
    }
}
