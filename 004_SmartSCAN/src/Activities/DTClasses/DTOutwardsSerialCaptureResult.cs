/*
 * Holds an outward serial capture result: a substitution flag, a license plate id and number, and
 * captured serials.
 */
using System.Collections.Generic;

namespace SmartSCAN.Activities.DTClasses
{
	public class DTOutwardsSerialCaptureResult
	{
		public bool SubstitutionActive { get; set; }
		public int SelectedLicensePlateId { get; set; }
		public string SelectedLicensePlateNumber { get; set; }
		public IList<string> CaptureSerialNumbers { get; set; }
	}
}
