using System;

namespace LandeDex
{
    public class APIListItem
    {
        public string TimeName { get; set; }
        public string ApiStr { get; set; }
        public string Company { get; set; }
    }
}
