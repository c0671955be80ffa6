/*
 * Intercepts construction and method calls of context-bound classes through .NET Remoting. A class
 * marked with InterceptProxyAttribute, such as Example, is created through the attribute's
 * CreateInstance. That method builds the real but not yet constructed object, wraps it in an
 * InterceptProxy and hands the caller the transparent proxy. The constructor call then reaches
 * Invoke as a construction message and is run on the real object, while later calls are forwarded
 * with console messages and one-second pauses before and after.
 */
using System;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting;
using System.Threading;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Services;
namespace AssistantClass
{
    /// <summary>  
    /// 代理类  
    /// </summary>  
    public class InterceptProxy : RealProxy
    {
        /// <summary>  
        /// 对象  
        /// </summary>  
        private readonly MarshalByRefObject target;

        /// <summary>  
        /// 构造函数  
        /// </summary>  
        /// <param name="obj">要代理的对象</param>  
        /// <param name="type">要代理的类型</param>  
        public InterceptProxy(MarshalByRefObject obj, Type type) : base(type)
        {
            // The real object that calls are forwarded to.
            target = obj;
        }

        /// <summary>  
        /// 方法调用时转发处理  
        /// </summary>  
        /// <param name="msg">方法调用消息</param>  
        public override IMessage Invoke(IMessage msg)
        {
            // Construction messages also implement IMethodCallMessage, so this cast holds for both
            // kinds of message.
            var methodCall = (IMethodCallMessage)msg;

            // 构造函数的调用  
            var constructCallMsg = msg as IConstructionCallMessage;
            if (constructCallMsg != null)
            {
                Console.WriteLine("转发构造函数调用！");

                RealProxy rp = RemotingServices.GetRealProxy(target);
                // Runs the real constructor, with its arguments, on the instance that
                // base.CreateInstance left unconstructed.
                rp.InitializeServerObject(constructCallMsg);
                var tp = (MarshalByRefObject)GetTransparentProxy();
                // Returns the transparent proxy as the constructed object, so the caller's
                // reference keeps going through Invoke.
                return EnterpriseServicesHelper.CreateConstructionReturnMessage(constructCallMsg, tp);
            }

            Console.WriteLine("预处理中......");
            // Together with the later pause, each forwarded call takes at least two seconds.
            Thread.Sleep(1000);

            // 转发方法的调用  
            var result = RemotingServices.ExecuteMessage(target, methodCall);

            Console.WriteLine("后处理中......");
            Thread.Sleep(1000);
            Console.WriteLine("后处理结束！");

            return result;
        }
    }

    /// <summary>  
    /// 代理特性  
    /// </summary>  
    [AttributeUsage(AttributeTargets.Class)]
    public class InterceptProxyAttribute : ProxyAttribute
    {
        /// <summary>  
        /// 创建实例  
        /// </summary>  
        /// <param name="serverType">真实类型</param>  
        /// <returns></returns>  
        public override MarshalByRefObject CreateInstance(Type serverType)
        {
            Console.WriteLine("创建代理开始！");
            // At this point the instance exists but its constructor has not run yet; that happens
            // in InterceptProxy.Invoke.
            var realInstance = base.CreateInstance(serverType);
            var rp = new InterceptProxy(realInstance, serverType);
            var transparentProxy = (MarshalByRefObject)rp.GetTransparentProxy();
            Console.WriteLine("创建代理结束！");

            return transparentProxy;
        }
    }

    /// <summary>
    /// This attribute is what sends `new Example(...)` through
    /// InterceptProxyAttribute.CreateInstance.
    /// </summary>
    [InterceptProxyAttribute]
    public class Example : ContextBoundObject
    {
        private string name;

        public Example(string a)
        {
            Console.WriteLine("开始初始化成员！");
            name = a;
        }

        public void say_hello()
        {
            Console.WriteLine("hello ! " + name);
        }

    }


}
