/*
 * The shared app. The platform hands in its module, which registers the platform's services, such as
 * ISaveAndLoad; the container built from it is how the shared app gets them.
 */
using Autofac;
using Autofac.Core;

namespace Hello12306.Mobile
{
    public class Hello12306MobileApp : Xamarin.Forms.Application
    {
        public Hello12306MobileApp(IModule platformModule)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(platformModule);
            Container = builder.Build();
        }

        public IContainer Container { get; }
    }
}
