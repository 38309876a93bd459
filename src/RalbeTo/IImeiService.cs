/*
 * Declares a device-level service contract: device identifier, version and directory; memory,
 * storage and network readings, all returned as strings; and operations to send mail, zip files,
 * hash two strings and register a device.
 */
using System;
using System.Collections.Generic;

namespace RalbeTo {
    public interface IImeiService
    {
        string GetImei();
        string Getversion();
        string GetDirectory();
		string sendMail(List<String> ToList, List<String> CcList, string msgSubject, string msgBody, bool withDatabase, bool withChecker, string DirectoryPath);
		string GetMemoryInfo();
		string GetAppMemoryConsumption();
		string GetMaxMemory();
		string GetDevicestorage();
		string getAvailableInternalMemorySize();
		string getTotalInternalMemorySize();
		string GetNetwork();
		string GetSignalStrength();
		string GetNetworkType();
		string GetServiceState();
		bool ZipFile();
		void ZipFileWithoutRaw();

		string ComputeTwoHash(string strIMEI,string strTime);
        string RegisterDevice(string devid, string remark, string company, List<string> tomail);
    }
}
