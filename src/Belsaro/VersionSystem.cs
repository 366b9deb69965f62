/*
 * Tracks three versions: the client's base build, the locally installed resource patch and the
 * server's latest, and drives a zip patch update between them. The constructor seeds all three
 * from the saved version file, falling back to the base version. StartUpdataClient takes the
 * server reply and records the server version with its URL, size and MD5. It then either forces an
 * app download, clears stale patches, or hands the patch to the client. StartDownload then runs a
 * coroutine that downloads, checks and extracts the zip, refreshes the dynamic DLL folder and
 * saves the new version. The base and server versions are static, so every instance shares them
 * and any Init overwrites them.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;

namespace Belsaro {
    public class VersionSystem
    {
        public delegate void OnCheckVersion(bool need_update, bool need_clean, Version new_version);

        /// <summary>
        /// DownloadPatch sets this to 1 and the current count to 0, so a patch counts as a single
        /// file.
        /// </summary>
        private int _total_file_cnt;

        private int _cur_file_cnt;

        private Version _local_last_res_version;

        /// <summary>
        /// Static, so GetCurClientVersion can read it without an instance; each Init in any
        /// instance replaces it.
        /// </summary>
        private static Version _client_base_version;

        /// <summary>
        /// Init seeds this with the local version; StartUpdataClient later replaces it with the
        /// server's reply.
        /// </summary>
        private static Version _server_last_res_version;
        
        private OnCheckVersion _onCheckVersion;

        IUpdateClient _update_client;

        public Version localLastResVersion() {
            return _local_last_res_version;
        }

		public Version curClientVersion()
		{
			return _client_base_version;
		}

        public Version serverLastResVersion() {
            return _server_last_res_version;
        }

		public string extra_res_url
		{ get;set;}

		/// <summary>
		/// Init reads client_base_version from the client, so the field must be assigned before the
		/// call.
		/// </summary>
		public VersionSystem(IUpdateClient client) {
			_update_client = client;
            Init();
		}

        /// <summary>
        /// Falls back to the base version when readCurVersion gives null or empty. For example,
        /// with no saved string and base "1.2.0", all three versions start as 1.2.0. The server
        /// version mirrors the local one until a reply arrives.
        /// </summary>
        void Init()
        {
            var local_version = this.readCurVersion();
            var base_version = _update_client.client_base_version;
			if(string.IsNullOrEmpty(local_version))
			{
                local_version = base_version;
			}
			
			_client_base_version = new Version(base_version);
            _local_last_res_version = new Version(local_version);
            _server_last_res_version = new Version(local_version);
			if (_client_base_version.isNewerThan (_local_last_res_version))
			{
				var str = string.Format("VersionSystem.init client_base_version={0} local_last_res_version={1} server_last_res_version={2}",
                    _client_base_version.ToString(),
                    _local_last_res_version.ToString(),
				    _server_last_res_version.ToString());
				
			}
            else
            {
                var str = string.Format("VersionSystem.init client_base_version={0} local_last_res_version={1} server_last_res_version={2}",
                    _client_base_version.ToString(),
                    _local_last_res_version.ToString(),
                    _server_last_res_version.ToString());
            }
		}


        public static Version GetCurClientVersion()
        {
            return _client_base_version;
        }

        public static Version GetServerLastResVersion()
        {
            return _server_last_res_version;
        }


        public void StartUpdataClient(VersionResultInfo version_info)
        {
            var client_version = version_info.last_client_version;
            // The server version gets its patch URL, size and MD5 before any branch, because
            // DownloadPatch and the download coroutine read them from this object.
            _server_last_res_version = new Version(version_info.last_res_version);
            _server_last_res_version.setPatchUrl(version_info.patch_url);
            _server_last_res_version.setLength(version_info.patch_size);
            _server_last_res_version.setMD5(version_info.patch_md5);
            // The default RemoveAllPatch also calls Init, which resets the server version just
            // recorded back to the local one before the client is told to download the app.
            if (version_info.is_need_download_app)
            {
                RemoveAllPatch();
                _update_client.OnForceNeedDownloadClient(version_info.app_url);
                return;
            }

            // With no local patch level, the base build is adopted and patch files are cleared,
            // leaving versions untouched.
            if (_local_last_res_version.isEmpty())
            {
                _local_last_res_version = _client_base_version;
                RemoveAllPatch(false);
            }
            else if (_client_base_version.isNewerThan(_local_last_res_version))
            {
                // A base build newer than the local patch level, such as base 1.3.0 against local
                // 1.2.5, means the patches are older than the build, so they are cleared.
                RemoveAllPatch(false);
            }
            else if (_client_base_version.isEqual(_server_last_res_version))
            {
                // When the base build already equals the server's latest, existing patch files are
                // cleared as well.
                RemoveAllPatch(false);
            }

            // OnAllUpdateSucc gets false when nothing is downloaded here, and true only after the
            // coroutine finishes a download.
            if (version_info.is_need_download_res)
            {
                this.DownloadPatch(version_info);
            }
            else
            {
                _update_client.OnAllUpdateSucc(false);
            }
        }
        //下载补丁文件
        void DownloadPatch(VersionResultInfo version_info)
        {
            // No download happens here; the client receives the server version and must call
            // StartDownload to begin.
            _total_file_cnt = 1;
            _cur_file_cnt = 0;
            _update_client.OnWebPatchNeedDownload(_server_last_res_version);
        }
       
        /// <summary>
        /// Reads the same file that SetLocalLastResVersion writes, so Init picks up the last saved
        /// patch level.
        /// </summary>
        public string readCurVersion()
        {
            return FileUtil.getInstance().loadUTF8String(FilePathHelper.UPDATE_VERSION_FILE);
        }

        /// <summary>
        ///设置当前版本号
        /// </summary>
        /// <param name="cur_version"></param>
        public void SetLocalLastResVersion(string cur_version)
        {
            // Updating memory and disk together keeps the next Init consistent with this session.
            _local_last_res_version = new Version(cur_version);
            FileUtil.getInstance().saveFileString(FilePathHelper.UPDATE_VERSION_FILE, cur_version);
        }

        /// <summary>
        /// checkExtraResVersion compares against the string stored here: the base version when
        /// updated, empty otherwise.
        /// </summary>
        public void setExtraResUpdated(bool updated)
        {
            PlayerPrefs.SetInt("extra_res_update_complete", updated?1:0);
            if (updated)
            {
                PlayerPrefs.SetString("extra_res_version", _client_base_version.ver_str);
            }
            else
            {
                PlayerPrefs.SetString("extra_res_version", string.Empty);
            }
        }

        public Version extraResVersion()
        {
            return new Version(PlayerPrefs.GetString("extra_res_version"));
        }

        /// <summary>
        /// True when the stored extra version is newer than or equal to the base version, so
        /// "1.2.0" against base "1.2.0" passes.
        /// </summary>
        public bool checkExtraResVersion()
        {
            var version = extraResVersion();
            return version.isNewerThan(_client_base_version) || version.isEqual(_client_base_version);
        }

        /// <summary>
        ///将新下载的dll拷贝到dynamic目录
        /// </summary>
        /// <param name="dll_file"></param>
        public void UpdateDynamicDll(FileInfo dll_file)
        {
            // A null or missing file is ignored without error.
            if(dll_file == null || dll_file.Exists == false) 
            {
                return;
            }

            var dynamic_dir = Platform.getDynamicDllFolder();
            if (!Directory.Exists(dynamic_dir))
            {
                 Directory.CreateDirectory(dynamic_dir);
            } 
	        // FileInfo.CopyTo without overwrite throws if the target exists, which is why the
	        // coroutine clears the folder before copying.
	        dll_file.CopyTo(dynamic_dir + "/" + dll_file.Name);
        }

        /// <summary>
        /// Removes the whole folder recursively; UpdateDynamicDll recreates it on the next copy.
        /// </summary>
        public void ClearDynamicDll()
        {
            var dynamic_dir = Platform.getDynamicDllFolder();
            if (Directory.Exists(dynamic_dir))
            {
                Directory.Delete(dynamic_dir, true);
            }
        }

		/// <summary>
		/// 刪除patch  下的文件
		/// </summary>
		/// <returns></returns>
		public bool RemoveAllPatch(bool reset_version = true)
		{
			// Resetting runs Init, reloading all three versions from the saved file before
			// deletion.
			if(reset_version)
			{
				Init();
			}
				
            // Every path returns true, and the root folder exists afterwards because
            // CreateDirectory does nothing for an existing folder.
            var remove_dir = FilePathHelper.PATCH_ROOT_DIR;
			if (Directory.Exists(remove_dir))
			{
				try
				{
                    var dir_info = new DirectoryInfo(remove_dir);
                    foreach (var file in dir_info.GetFiles()) {
                        // The check is a case-sensitive substring match, so any name containing
                        // "extra_res" survives.
                        if (!file.Name.Contains("extra_res")) {
						    file.Delete();
                        }
    				}
                    foreach (var dir in dir_info.GetDirectories()) {
                        if (!dir.Name.Contains("extra_res")) {
 						   dir.Delete(true);
                        }
					}
				}
				catch(System.Exception e)
				{
					// The first failed deletion ends the loop, leaving the remaining entries in
					// place; finally still recreates the root.
					Debug.Log(e.ToString());
				}
				finally
				{
                    Directory.CreateDirectory(remove_dir);
				}
				return true;
			}
			else
			{
                Directory.CreateDirectory(remove_dir);
				return true;
			}
		}

		/// <summary>
		/// Downloads the server version recorded by StartUpdataClient, so that call must come
		/// first.
		/// </summary>
		public void StartDownload(MonoBehaviour mono)  {
			mono.StartCoroutine(DownloadPatch_IE(_server_last_res_version));
		}

		/// <summary>
		/// Both paths are made absolute and given exactly one trailing separator, so the prefix
		/// check matches whole folder names. For example, base "/a/res" becomes "/a/res/";
		/// "/a/resx/f" fails, and "/a/res/../x" resolves to "/a/x/" and fails. Comparison is
		/// ordinal, so case matters. An empty base means the current directory.
		/// </summary>
		private static bool IsInsideFolder(string path, string base_dir)
		{
			char[] seps = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
			string full_base = Path.GetFullPath(string.IsNullOrEmpty(base_dir) ? "." : base_dir).TrimEnd(seps) + Path.DirectorySeparatorChar;
			string full_path = Path.GetFullPath(path).TrimEnd(seps) + Path.DirectorySeparatorChar;
			return full_path.StartsWith(full_base, System.StringComparison.Ordinal);
		}

		IEnumerator DownloadPatch_IE(Version version)
        {
            bool succ = true;
			// Integer division by 1,024,000, so a 5,120,000-byte patch reports 5 and anything
			// smaller than 1,024,000 reports 0.
			int max_size_m = version.getLength() / 1024000;
			_update_client.OnDownloadStart(version, max_size_m);
			string version_str = version.ver_str;

            var extract_dir = FilePathHelper.PATCH_GAME_RES_DIR;
            var bnk_target_dir = FilePathHelper.RW_ROOT_DIR;
            // The URL comes from the static server version rather than the parameter; through
            // StartDownload they are the same object.
            var patch_file_url = serverLastResVersion().getPatchUrl();
			byte[] file_data = null;
			var start_time = Time.realtimeSinceStartup;
            int cnt = 0;
            while (true)
            {
                // Allows three attempts; the fourth pass reports an error and ends the coroutine.
                if (++cnt > 3)
                {
                    _update_client.OnDownloadError(version, max_size_m);
                    succ = false;
                    yield break;
                }
                var www = new WWW(patch_file_url);
                while (!www.isDone)
                {
                    // Progress is scaled to the declared patch length in the same units as
                    // max_size_m; progress 0.5 of 2,048,000 bytes gives 1.0.
                    float cur_size = www.progress*version.getLength()/(1024*1000f);
                    _update_client.OnDownloadProgress(version, www.progress, cur_size, max_size_m);
                    yield return new WaitForSeconds(0.1f);
                }
                if (string.IsNullOrEmpty(www.error))
                {
                    file_data = www.bytes;
                    www.Dispose();
                    break;
                }
                else
                {
                    // A failed attempt is disposed and the loop retries at once, with no delay.
                    www.Dispose();
                    www = null;
                }
            }
			var md5_str = version.getMd5();
			// The MD5 is only checked when one was supplied; ToHexString gives uppercase hex,
			// hence the case-insensitive comparison. Empty data is also an error.
			bool need_md5 = !string.IsNullOrEmpty(md5_str);
            if (null == file_data || 0 == file_data.Length
                || (need_md5 && !string.Equals(md5_str, System.Convert.ToHexString(System.Security.Cryptography.MD5.HashData(file_data)), System.StringComparison.OrdinalIgnoreCase)))
            {
                _update_client.OnDownloadError(version, max_size_m);
                yield break;
            }
            else
            {
                _update_client.OnDownloadSucc(version);
            }

            //start unzip
            _update_client.OnUnzipStart(version);
            // Yields one frame after OnUnzipStart before extraction begins.
            yield return null;
			if(!Directory.Exists(extract_dir))
			{
                Directory.CreateDirectory(extract_dir);
			}
            
			// count totals the bytes written; progress_refresh_count resets after passing 102,400,
			// so progress is reported and a frame yielded roughly every 100 KB.
			long count = 0;
			long progress_refresh_count_max = 1024*100;
			long progress_refresh_count = 0;
            
            // Reads use at most the first 10,240 bytes of this buffer.
            byte[] data = new byte[2048 * 10000];
            List<string> dll_file_list = new List<string>();
 
            int rw_data_block_size = 1024 * 10;
            using (var s = new ZipInputStream(new MemoryStream(file_data)))
            {             
                ZipEntry theEntry;
                
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string directoryName = Path.GetDirectoryName(theEntry.Name);
                    string destination_root = extract_dir;
                    string destination_dir = Path.Combine(extract_dir, directoryName);
                    // Entries under a "GeneratedSoundBanks" path go below RW_ROOT_DIR with their
                    // relative path; all others go under PATCH_GAME_RES_DIR.
                    if (directoryName.IndexOf("GeneratedSoundBanks") >= 0)
                    {
                        destination_root = bnk_target_dir;
                        destination_dir = Path.Combine(bnk_target_dir, directoryName);
                    }
                    string file_path = Path.Combine(destination_dir, Path.GetFileName(theEntry.Name));
                    // Entries whose resolved path leaves their root, such as "../x", are logged
                    // and skipped.
                    if (!IsInsideFolder(file_path, destination_root))
                    {
                        Debug.Log("skip zip entry outside target folder: " + theEntry.Name);
                        continue;
                    }
                    // 创建文件目录
                    if (theEntry.IsDirectory)
                    {
                        // Directory entries only create folders and write no data.
                        Directory.CreateDirectory(file_path);
                        continue;
                    }

                    var file_info = new FileInfo(file_path);
                    var dir_info = file_info.Directory;
                    if (!dir_info.Exists)
                    {
                        dir_info.Create();
                    }

                    // DLL paths are collected, with a case-insensitive extension check, for
                    // copying to the dynamic folder after extraction.
                    if (theEntry.Name.ToLower().EndsWith(".dll"))
                    {
                        dll_file_list.Add(file_path);
                    }

                    if(File.Exists(file_path))
                        File.Delete(file_path);
                    using (FileStream streamWriter = File.Create(file_path))
                    {
                        // Known sizes are read in 10,240-byte blocks plus a remainder; 25,000
                        // bytes gives 2 blocks and 4,520 left. The ratio uses the compressed
                        // length, so it can pass 1, which the clamp holds at 0.99.
                        if (theEntry.Size != -1)
                        {
							var block_count = (int)theEntry.Size / rw_data_block_size;
							var leave_bytes = (int)theEntry.Size % rw_data_block_size;
							int readSize = 0;
							for(int i =0;i < block_count;++i)
							{
                                readSize = s.Read(data, 0, rw_data_block_size);
								streamWriter.Write(data, 0, readSize);
								count += readSize;
								progress_refresh_count += readSize;
								var t = (float)count / file_data.Length;
								if(progress_refresh_count > progress_refresh_count_max)
								{
									progress_refresh_count = 0;
									float cur_size = t*file_data.Length/(1024*1000f);
									_update_client.OnUnzipProgress(Mathf.Clamp(t,0,0.99f), file_path, cur_size, max_size_m);
	                                yield return null;
								}
							}
							if(leave_bytes > 0)
							{
                                readSize = s.Read(data, 0, leave_bytes);
								streamWriter.Write(data, 0, readSize);
								count += readSize;
								progress_refresh_count += readSize;
							}
                        }
                        else
                        {
                            // With unknown size, reading continues in 1,024-byte chunks until a
                            // read returns fewer bytes.
                            int bytesCount = 1024;
                            int bytesRead = 0;
                            do
                            {
                                bytesRead = s.Read(data, 0, bytesCount);
                                streamWriter.Write(data, 0, bytesRead);
                                count += bytesRead;
								progress_refresh_count += bytesRead;
                            } while (bytesRead == bytesCount);
                        }
                    }
					
                }
            }
			_update_client.OnUnzipProgress(0.992f, "", max_size_m, max_size_m);
			yield return null;
            //update dynamic dll
            this.ClearDynamicDll();
            // The dynamic folder ends up holding only this patch's DLLs. The local version is
            // saved only after every entry is written and the DLLs are copied.
            foreach (var item in dll_file_list)
            {
                this.UpdateDynamicDll(new FileInfo(item));
            }

			//save version
            SetLocalLastResVersion(version_str);
			//完成
            _update_client.OnUnzipSucc();
			// Final progress of 1 follows OnUnzipSucc, after the 0.992 reported at the end of
			// extraction.
			_update_client.OnUnzipProgress(1, "", max_size_m, max_size_m);

            yield return null;
            if(succ)
            {
				_update_client.OnAllUpdateSucc(true);
            }
		}
    }
}
