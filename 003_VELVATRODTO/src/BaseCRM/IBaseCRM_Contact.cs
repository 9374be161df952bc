/*
 * Extends the IContact contract with web and social profile fields plus one custom-field object.
 */
namespace VELVATRO.DTO.BaseCRM
{
	public interface IBaseCRM_Contact : IContact
	{
		string Website { get; set; }
		string Twitter { get; set; }
		string Facebook { get; set; }
		string LinkedIn { get; set; }
		string Skype { get; set; }
		ContactCustomField CustomFields { get; set; }
	}
}
