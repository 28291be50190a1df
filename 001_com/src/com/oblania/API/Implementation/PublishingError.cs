/*
 * Pairs a device with a numeric error code from a publishing run, giving read-only access to both.
 */
using System;
using com.oblania.API.Interfaces;
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Entities;

namespace com.oblania.API.Implementation
{
	class PublishingError : IPublishingError
	{
		IDevice _device;
		int _errorCode;

		public PublishingError(Guid _panId, Guid _deviceId, int _ErrorCode)
		{
			// The device is resolved once, at construction, and is not looked up again on later
			// reads.
			_device = ObjectRepository.GetInstance(_panId).GetItem<Device>(_deviceId);
			_errorCode = _ErrorCode;
		}

		public IDevice ErrorDevice {
			get {
				return _device;
			}
		}

		public int ErrorCode {
			get {
				return _errorCode;
			}
		}
	}
}
