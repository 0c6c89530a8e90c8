/*
 * Plain data record linking an invitation Id to UserId and AmiUserId.
 */
using System;

namespace DrareTra.Web.Client
{
    public class AmiInvitation
    {   
        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public Guid AmiUserId { get; set; }
    }
}
