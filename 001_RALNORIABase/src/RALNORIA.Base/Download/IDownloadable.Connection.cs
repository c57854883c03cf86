/*
 * Exposes the connection a downloader sends its command over.
 */
using System;

namespace RALNORIA.Base.Download
{
	public partial interface IDownloadable
	{
		Connection Connection { get; }
	}
}
