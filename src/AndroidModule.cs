/*
 * Registers the Android implementations of the shared app's services.
 */
using Autofac;
using Hello12306.Generic;

namespace Hello12306.Droid
{
    public class AndroidModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<Generic.SaveAndLoad>().As<ISaveAndLoad>();
        }
    }
}
