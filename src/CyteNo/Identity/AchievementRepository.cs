/*
 * Declares an achievement store that lists all, finds one by name and saves one.
 */
using System.Collections.Generic;

namespace CyteNo.Identity
{
	public interface AchievementRepository
	{
		List<Achievement> All ();
		Achievement GetByName(string name);
		bool Save(Achievement achievement);
	}
}
