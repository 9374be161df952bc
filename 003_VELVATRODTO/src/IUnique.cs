/*
 * Requires implementers to expose a readable, writable nullable long ID.
 */
namespace VELVATRO.DTO
{
	public interface IUnique
	{
		long? ID { get; set; }
	}
}
