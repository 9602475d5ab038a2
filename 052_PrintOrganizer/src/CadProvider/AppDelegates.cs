using System;

using Bentley.MicroStation;
using Bentley.MicroStation.Print;

namespace PrintOrganizer.CadProvider
{
  //
  // Delegate definition to refer to delegates which have void 
  // return , no params
  //
  internal delegate void VoidNoParamsDelegate();
}
