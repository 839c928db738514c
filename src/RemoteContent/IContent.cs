/*
 * Describes a remote content item by identifier, type, update time and size, and lets callers
 * download it or read a cached copy as a texture, binary reader, text reader or asset bundle.
 */
using System;
using UnityEngine;
using System.IO;

namespace FenleNix.RemoteContent
{
	public enum ContentType
	{
		Text,
		Image,
		Binary,
		Unknown
	}

	public interface IContent
	{
		string Identifier { get; }

		ContentType Type { get; }

		DateTime Updated { get; }

		long Size { get; }

		bool LatestInCache { get; }

		/// <summary>
		/// Downloads return progress tasks; cache reads below return plain tasks.
		/// </summary>
		IProgressTask<Texture2D> DownloadAsTexture();

		IProgressTask<BinaryReader> DownloadAsBinary();

		IProgressTask<StreamReader> DownloadAsText();

		IProgressTask<AssetBundle> DownloadAsBundle();

		ITask<Texture2D> ReadTextureFromCache();

		ITask<BinaryReader> ReadBinaryFromCache();

		ITask<StreamReader> ReadTextFromCache();

		ITask<AssetBundle> ReadBundleFromCache();
	}
}
