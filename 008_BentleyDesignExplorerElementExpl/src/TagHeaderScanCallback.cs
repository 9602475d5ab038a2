/*
 * Holds one static ArrayList shared by all instances; the constructor does nothing.
 */
using System.Collections;

class TagHeaderScanCallback
    {
    static ArrayList delegateHandles = new ArrayList();



    public TagHeaderScanCallback()
        {

        }
    }
