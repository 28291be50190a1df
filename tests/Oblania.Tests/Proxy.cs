using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Oblania.Tests
{
    /// <summary>A test's own implementation of an interface: each call answered by the given function.</summary>
    class Proxy<T> : RealProxy
    {
        readonly Func<IMethodCallMessage, object> answer;

        public Proxy(Func<IMethodCallMessage, object> answer) : base(typeof(T))
        {
            this.answer = answer;
        }

        public T Make()
        {
            return (T)GetTransparentProxy();
        }

        public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            return new ReturnMessage(answer(call), null, 0, call.LogicalCallContext, call);
        }
    }
}
