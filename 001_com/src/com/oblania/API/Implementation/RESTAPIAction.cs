/*
 * A REST API action that adds nothing of its own to the APIAction base.
 */
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Interfaces;

namespace com.oblania.API.Implementation
{
	class RESTAPIAction : APIAction, IRESTAPIAction
	{
		public RESTAPIAction(APIActionEntity entity, SyncService<APIAction> svc) : base(entity, svc)
		{
		}
	}
}
