/*
 * Plain data record pairing two user Guids, User1Id and User2Id, under one Id.
 */
using System;

namespace DrareTra.Web.Client
{
    public class AmiMapping
    {   
        public Guid Id { get; set; }
        public Guid User1Id { get; set; }
        public Guid User2Id { get; set; }
    }
}
