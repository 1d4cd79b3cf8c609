/*
 * Holds a name paired with a Boolean status flag that starts out true.
 */
using System;

namespace gTools
{
    public class CDisplayStatus
    {
       public CDisplayStatus (String name)
        {
            Name = name;
            Status = true;
        }
        
       public String Name;
       public Boolean Status;

    }
}
