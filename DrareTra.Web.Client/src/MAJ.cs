/*
 * Data record holding an Id, an integer Version and a BinPath string.
 */
using System;

namespace DrareTra.Web.Client
{
    public class MAJ
    {   
        public Guid Id { get; set; }
        public int Version { get; set; }
        public string BinPath { get; set; }
    }
}
