/*
 * Carries input and output file names, command flags, a cancel flag and an exception as public
 * fields.
 */
using System;

namespace Bentley.WmsClient
   {
   internal class MapEditorArguments
      {
      public string     InputFileName;
      public string     OutputFileName;
      public Exception  EditorException;
      public bool       StartCommand;
      public bool       InteractiveCommand;
      public bool       Cancelled;
      }
   }
