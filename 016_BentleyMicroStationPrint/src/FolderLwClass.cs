/*
 * Builds the lightweight EC class that describes a print set folder, deriving it from the print
 * set item class passed in. When the schema is public, it adds two integer properties,
 * PrintDefCount and PrintDefCountR. Their display labels come from resources, and each gets a
 * property pane priority. Folder.GetPropertyValue supplies the values of both properties at run
 * time.
 */
using System;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.ValueProviders;
using Bentley.ECObjects.Validation;


namespace Bentley.MicroStation.Print
    {
    //=======================================================================================
    //! Class designed to simplify creation of the Lightweight Folder class.
    //=======================================================================================
    internal sealed class FolderLwClass
        {

        //! A position where a ECProperty would be visible on a PropertyPane.
        //! Set by using ECPropertyPane.SetPriority().
        //! The PropertyPane will sort based on this value.
        public static Bentley.ECObjects.Lightweight.LightweightClass CreateFolderLwClass (bool isPublicSchema, Bentley.ECObjects.Lightweight.LightweightClass printSetItemClass)
            {
            LightweightProperty ecProperty;
            String propName;
            // Passing printSetItemClass as the base makes the folder class inherit the item
            // properties. folderClass is returned even when isPublicSchema is false and no
            // properties of its own are added.
            LightweightClass folderClass = new LightweightClass("Folder", printSetItemClass);
            // One integer type object is created here and shared by both count properties.
            LightweightInt32Type printIntegerType = PrintSetItemLwClass.CreateLwIntegerType();
            if (isPublicSchema)
                {
                // PrintDefCount
                propName = "PrintDefCount";
                ecProperty = new LightweightProperty (propName, printIntegerType, propName);
                ecProperty.DisplayLabel = PrintFoundationResources.GetDisplayLabel (propName);
                // The pane sorts on this value, so 300600 and the 300595 below keep the two counts
                // next to each other in a fixed relative order.
                ECPropertyPane.SetPriority (ecProperty, 300600);
                folderClass.Add (ecProperty);
                // PrintDefCountR
                propName = "PrintDefCountR";
                ecProperty = new LightweightProperty (propName, printIntegerType, propName);
                ecProperty.DisplayLabel = PrintFoundationResources.GetDisplayLabel (propName);
                ECPropertyPane.SetPriority (ecProperty, 300595);
                folderClass.Add (ecProperty);
                }
            // For a non-public schema, the result carries only what it inherits from
            // printSetItemClass.
            return folderClass;
            }
        }


    }
