/*
 * Groups push message kinds under the static PushPayload class, referenced as
 * PushPayload.PushMessageType.
 */
namespace VELVATRO.DTO
{
	public static class PushPayload
	{
		/// <summary>
		/// Explicit values run from 0 through 12 without gaps.
		/// </summary>
		public enum PushMessageType
		{
			HeartBeat = 0,
			JobAllocated = 1,
			JobUnallocated = 2,
			JobAutoUnallocated = 3,
			JobUpdated = 4,
			RunsheetOrderChanged = 5,
			JobLocalTypeChanged = 6,
			DespatchMessage = 7,
			JobForTomorrowThreshold = 8,
			ForcedLogout = 9,
			LocalTypeChanged = 10,
			JobListAllocated = 11,
			JobListUnallocated = 12,
		}
	}
}
