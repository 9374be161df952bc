/*
 * One allocation returned after auto-substitution; the service deserializes these from the
 * response, and callers read them only through ISubstitutedPickAllocation.
 */
using Obdero.Contracts.Frontend.PickDockets.AutoSubstitutePickDocket;

namespace Obdero.Client.Infrastructure.Services.Api.PickDockets.DTClasses.AutoSubstitutePickDocket
{
	internal class DTSubstitutedPickAllocation : ISubstitutedPickAllocation
	{
		public int AllocationId { get; set; }

		public int AllocationFromId { get; set; }

		public int AllocationFromRecordTypeId { get; set; }

		public int AllocatedQuantity { get; set; }
	}
}
