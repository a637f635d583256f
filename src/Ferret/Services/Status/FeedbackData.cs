/*
 * Plain holder for user feedback answers, with no serializer attributes and no checks on any
 * value.
 */
namespace Ferret.Services.Status
{
	public class FeedbackData
	{
		public int Satisfaction { get; set; }
		public string Improvements { get; set; }
		public string Like { get; set; }
		public string Comments { get; set; }

		public string Name { get; set; }
		public string EmailAddress { get; set; }
	}
}
