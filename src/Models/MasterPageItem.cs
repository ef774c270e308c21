/*
 * Menu entry data: an id, a title, an icon and the Type of its target page.
 */
using System;

namespace GenericApp.Models
{
    public class MasterPageItem
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
        public Type TargetType { get; set; }
    }
}
