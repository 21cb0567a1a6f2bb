/*
 * Header contract exposing ToFullName plus SendDate as both DateTime and string.
 */
using System;

namespace PeldeRex
{
    public interface IFollowUpHeader
    {
        string ToFullName { get; set; }
        DateTime SendDate { get; set; }
        string SendDateStr { get; set; }
    }
}
