/*
 * Three status codes: success, communication error, configuration error.
 */
namespace drareria
{
	public enum configStatus
	{
		CONFIG_OK,
		COM_ERROR,
		CONFIG_ERROR
	}
}
