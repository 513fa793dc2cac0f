using System;

namespace LandeDex
{
    public class IPListItem
    {
        public string IPWhite { get; set; }
    }
}
