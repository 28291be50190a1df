/*
 * Three MQTT endpoint choices, numbered implicitly: Production 0, Test 1, Custom 2.
 */
namespace Oblania.Controller.Network
{
	public enum MqttEndpoint
	{
		Production,
		Test,
		Custom
	}
}
