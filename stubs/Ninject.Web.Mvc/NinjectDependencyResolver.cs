// Stand-in for Ninject's MVC package, which is not served: the MVC dependency resolver that lets
// MVC build controllers (and what else it asks for) through the Ninject kernel.
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Ninject;

namespace Ninject.Web.Mvc
{
    public class NinjectDependencyResolver : IDependencyResolver
    {
        private readonly IKernel kernel;

        public NinjectDependencyResolver(IKernel kernel) { this.kernel = kernel; }

        public object GetService(Type serviceType) { return kernel.TryGet(serviceType); }

        public IEnumerable<object> GetServices(Type serviceType) { return kernel.GetAll(serviceType); }
    }
}
