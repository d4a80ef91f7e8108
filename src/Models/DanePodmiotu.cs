/*
 * What a search for an entity returns: the type found, its full report, and the service's error
 * records when nothing is found.
 */
using System.Collections.Generic;

namespace BIRService.Models
{
    public class DanePodmiotu
    {
        public TypOsobyGus TypOsobyGus { get; set; }

        public PodmiotPelne PodmiotPelne { get; set; }

        public List<ErrorModel> Errors { get; set; } = new List<ErrorModel>();
    }
}
