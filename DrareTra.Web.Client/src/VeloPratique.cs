/*
 * Data record holding an Id and a Name.
 */
using System;

namespace DrareTra.Web.Client
{
    public class VeloPratique
    {   
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
