using System;

using Bentley.MicroStation.Print;

namespace PrintOrganizer.QueryProvider
{
  //
  // Delegate definition to refer to delegates which have void 
  // return , no params
  //
  internal delegate void VoidNoParamsDelegate();
}
