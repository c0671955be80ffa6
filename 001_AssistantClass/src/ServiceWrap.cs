/*
 * ServiceWrap creates an IServiceBase from a type and runs it. Instead of letting an exception
 * escape Run, it copies the message and stack trace into a serializable ServiceException.
 * ServiceDummy always throws, which exercises that path.
 */
using System;

namespace AssistantClass
{
    public class ServiceDummy : IServiceBase
    {
        public void DoSomeLogic()
        {
            throw new Exception("local error!");
        }
    }

    public class ServiceWrap : MarshalByRefObject
    {
        private IServiceBase _serviceBase;

        public ServiceException RunServiceException { get; set; }

        public ServiceWrap(Type serviceType)
        {
            // The type must implement IServiceBase and have a public parameterless constructor;
            // otherwise the ServiceWrap constructor throws.
            _serviceBase = (IServiceBase)Activator.CreateInstance(serviceType);
        }

        public void Run()
        {
            try
            {
                _serviceBase.DoSomeLogic();
            }
            catch (Exception ex)
            {
                // RunServiceException stays null after a successful run. It is never cleared, so a
                // later successful Run leaves an earlier failure in place.
                RunServiceException = new ServiceException
                {
                    Message = ex.Message,
                    StackTrace = ex.StackTrace
                };
            }
        }
    }

    [Serializable]
    public class ServiceException
    {
        /// <summary>Gets or sets the message.</summary>
        public string Message { get; set; }

        public string StackTrace { get; set; }
    }
}
