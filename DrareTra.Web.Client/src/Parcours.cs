/*
 * Parcours record owned by a UserId; departure coordinates are required doubles, arrival
 * coordinates nullable.
 */
using System;

namespace DrareTra.Web.Client
{
    public class Parcours
    {   
        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public string Nom { get; set; }
        public double DepartLatitude { get; set; }
        public double DepartLongitude { get; set; }
        public double? ArriveeLatitude { get; set; }
        public double? ArriveeLongitude { get; set; }
    }
}
