using System.Collections.Generic;

namespace FenleNix.RemoteContent
{
	public interface IContentManager
	{
		/// <summary>
		/// Requests list of currently available content.
		/// </summary>
		/// <returns>List of available content.</returns>
		ITask<IEnumerable<IContent>> RequestContentList();

		/// <summary>
		/// Returns last requested list of currently available content.
		/// Could be empty, if <see cref="RequestContentList"/> was not called before, or had errors.
		/// </summary>
		/// <returns>Last requested list of available content.</returns>
		IEnumerable<IContent> GetContentList();

		/// <summary>
		/// Gets content by unique identifier.
		/// </summary>
		/// <returns>The content by identifier.</returns>
		/// <param name="identifier">Identifier.</param>
		IContent GetContentById(string identifier);

		/// <summary>
		/// Clears all cached content.
		/// </summary>
		void ClearCache();
	}
}
