// Does the Android system's part of starting the app: the files folder exists, and MainActivity is launched.
using System;

Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create);
var activity = new Hello12306.Droid.MainActivity();
activity.Launch();
Console.WriteLine(Xamarin.Forms.Application.Current.GetType().FullName);
