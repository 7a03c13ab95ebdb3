using System;
using System.Collections;
using System.Text;
using System.IO;
using UnityEngine;

namespace Tool
{
	public class FileHelper
	{
		#region Open & Close

		/// <summary>
		/// Holds no state; every member is static, so an instance is never needed.
		/// </summary>
		public FileHelper()
		{
		}

		#endregion

		#region isDirectoryExists(string directoryPath) 检测文件夹是否存在
		/// <summary>
		/// 检测文件夹是否存在
		/// </summary>
		/// <param name="directoryPath"></param>
		/// <returns></returns>
		public static bool isDirectoryExists(string directoryPath)
		{
			return Directory.Exists(directoryPath);
		} 
		#endregion

		#region isFileExists(string directoryPath) 检测文件是否存在
		/// <summary>
		/// 检测文件是否存在
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public static bool isFileExists(string filePath)
		{
			return System.IO.File.Exists(filePath);
		} 
		#endregion

		#region CreateDirectory(string directoryPath) 创建文件夹
		/// <summary>
		/// 创建文件夹
		/// </summary>
		/// <param name="directoryPath"></param>
		public static void CreateDirectory(string directoryPath)
		{
			// Rebuilds the path one '/'-separated segment at a time and creates each missing
			// level. For example, "/a/b" splits into "", "a" and "b", and creates "/a" and then
			// "/a/b". Backslashes are not split on, so a Windows-style path counts as one segment.
			if (!isDirectoryExists(directoryPath))
			{
				string[] _fileDirList = directoryPath.Split('/');
				// A leading slash gives an empty first segment, which the loop skips, so the root
				// is seeded here to keep the path absolute.
				string _path = directoryPath.StartsWith("/") ? "/" : string.Empty;
				for (int i = 0; i < _fileDirList.Length; i++)
				{
					if (string.IsNullOrEmpty(_fileDirList[i]))
					{
						continue;
					}
					_path = string.Format("{0}{1}", _path, _fileDirList[i]);
					// A segment containing ':' is taken as a drive root such as "C:". It is added
					// to the path but never created.
					if (!_fileDirList[i].Contains(":") && !isDirectoryExists(_path))
					{
						System.IO.Directory.CreateDirectory(_path);
					}
					// The separator is added after every segment, so the next segment joins
					// correctly.
					_path = string.Format("{0}{1}", _path, "/");
				}
			}
		} 
		#endregion

		#region CreateFile(string filePath, bool bRecreate = false) 创建文件
		/// <summary>
		/// 创建文件
		/// </summary>
		/// <param name="filePath"></param>
		/// <param name="bRecreate">是否重新创建</param>
		/// <returns></returns>
		public static void CreateFile(string filePath, bool bRecreate = false)
		{
			try
			{
				// With bRecreate the file is deleted and created again, empty. Otherwise an
				// existing file and its contents are left alone.
				if (bRecreate)
				{
					if (isFileExists(filePath))
					{
						File.Delete(filePath);
					}
					FileStream fileStream = File.Create(filePath);
					// File.Create returns an open stream. Closing it right away releases the
					// handle so later writes can open the file.
					fileStream.Close();
				}
				else
				{
					if (!isFileExists(filePath))
					{
						FileStream fileStream = File.Create(filePath);
						fileStream.Close();
					}
				}
			}
			catch (IOException ex)
			{
				throw ex;
			}
		} 
		#endregion

		#region ReadStreamFromResources(string dirPath, string subPath) 从资源目录中读取流数据
		/// <summary>
		/// 从资源目录中读取流数据
		/// </summary>
		/// <param name="dirPath"></param>
		/// <param name="subPath"></param>
		/// <returns></returns>
		public static string ReadStreamFromResources(string dirPath, string subPath)
		{
			// The disk path keeps the extension, but the Resources key has it removed below. For
			// dir "cfg" and sub "items.json", the disk path is "cfg/items.json" and the Resources
			// key is "items".
			string fullPath = string.Format("{0}/{1}", dirPath, subPath);
			if (subPath.Contains("."))
			{
				// Cuts at the first dot, so "a.b.txt" becomes "a".
				subPath = subPath.Remove(subPath.IndexOf('.'));
			}
			if (isFileExists(fullPath))
			{
				return ReadStream(fullPath);
			}
			// The Resources key uses subPath alone, without dirPath. The method returns null if
			// neither the disk file nor the TextAsset exists.
			TextAsset textAsset = Resources.Load(subPath) as TextAsset;
			if (textAsset != null)
			{
				return textAsset.text;
			}
			return null;
		} 
		#endregion

		#region WriteStream(string filePath, string data) 写入数据流文件
		/// <summary>
		/// 写入数据流文件
		/// </summary>
		/// <param name="filePath"></param>
		/// <param name="data"></param>
		public static void WriteStream(string filePath, string data)
		{
			if (!isFileExists(filePath))
			{
				CreateFile(filePath, false);
			}
			// Replaces the whole file content.
			File.WriteAllText(filePath, data);
		}  
		#endregion

		#region WriteStream(string filePath, string data, Encoding encoding) 写入数据流文件
		/// <summary>
		/// 写入数据流文件
		/// </summary>
		/// <param name="filePath"></param>
		/// <param name="data"></param>
		/// <param name="encoding"></param>
		public static void WriteStream(string filePath, string data, Encoding encoding)
		{
			if (!isFileExists(filePath))
			{
				CreateFile(filePath, false);
			}
			// Same as the overload above, but the caller chooses the text encoding.
			File.WriteAllText(filePath, data, encoding);
		} 
		#endregion

		#region WriteStream(string filePath, string line, bool appended) 写入数据流文件
		/// <summary>
		/// 写入数据流文件
		/// </summary>
		/// <param name="filePath"></param>
		/// <param name="line"></param>
		/// <param name="appended"></param>
		public static void WriteStream(string filePath, string line, bool appended)
		{
			if (!isFileExists(filePath))
			{
				CreateFile(filePath, false);
			}
			// Both branches use UTF-8. Appending adds no line break, so the caller must include
			// one if lines need separating.
			if (appended)
			{
				File.AppendAllText(filePath, line, Encoding.UTF8);
			}
			else
			{
				File.WriteAllText(filePath, line, Encoding.UTF8);
			}
		} 
		#endregion

		#region WriteStreamLines(string filePath, string[] lines) 写入数据流文件
		/// <summary>
		/// 写入数据流文件
		/// </summary>
		/// <param name="filePath"></param>
		/// <param name="lines"></param>
		public static void WriteStreamLines(string filePath, string[] lines)
		{
			if (!isFileExists(filePath))
			{
				CreateFile(filePath, false);
			}
			// Writes each element followed by a line terminator and replaces any existing content.
			File.WriteAllLines(filePath, lines);
		} 
		#endregion

		#region ReadStream(string filePath) 读取文件流
		/// <summary>
		/// 读取文件流
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public static string ReadStream(string filePath)
		{
			if (!isFileExists(filePath))
			{
				return null;
			}
			// Null is returned only when the file is missing. An empty file gives an empty string.
			return File.ReadAllText(filePath, Encoding.UTF8);
		} 
		#endregion

		#region ReadLinesStream(string filePath) 读取所有行，按行返回
		/// <summary>
		/// 读取所有行，按行返回
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public static string[] ReadLinesStream(string filePath)
		{
			if (!isFileExists(filePath))
			{
				return null;
			}
			// Uses Encoding.Default, unlike ReadStream's UTF-8, so the same non-ASCII file can
			// decode differently here.
			return File.ReadAllLines(filePath, System.Text.Encoding.Default);
		} 
		#endregion

		#region WriteBytes(string filePath, byte[] bytes) 写入数组到文件
		/// <summary>
		/// 写入数组到文件
		/// </summary>
		/// <param name="filePath"></param>
		/// <param name="bytes"></param>
		public static void WriteBytes(string filePath, byte[] bytes)
		{
			if (!isFileExists(filePath))
			{
				CreateFile(filePath, false);
			}
			File.WriteAllBytes(filePath, bytes);
		} 
		#endregion

		#region ReadBytes(string filePath) 从文件中读取字节数组
		/// <summary>
		/// 从文件中读取字节数组
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public static byte[] ReadBytes(string filePath)
		{
			if (!isFileExists(filePath))
			{
				return null;
			}
			// Returns null when the file is missing. An empty file gives a zero-length array.
			return File.ReadAllBytes(filePath);
		} 
		#endregion

		#region RemoveFile(string filePath) 删除文件
		/// <summary>
		/// 删除文件
		/// </summary>
		/// <param name="filePath"></param>
		public static void RemoveFile(string filePath)
		{
			if (!isFileExists(filePath))
			{
				return;
			}
			File.Delete(filePath);
		} 
		#endregion

		#region RemoveDirectory(string directory) 删除文件夹
		/// <summary>
		/// 删除文件夹
		/// </summary>
		/// <param name="directory"></param>
		public static void RemoveDirectory(string directory)
		{
			if (!isDirectoryExists(directory))
			{
				return;
			}
			// Without the recursive flag, Directory.Delete throws on a non-empty directory.
			// DeletaDic removes contents too.
			Directory.Delete(directory);
		} 
		#endregion

		#region Clear(string filePath) 清空文件内容
		/// <summary>
		/// 清空文件内容
		/// </summary>
		/// <param name="filePath"></param>
		public static void Clear(string filePath)
		{
			if (!isFileExists(filePath))
			{
				return;
			}
			// The file stays in place with zero-length content.
			File.WriteAllText(filePath, string.Empty);
		} 
		#endregion
		
		#region ReadByWWW(string filePath, Action<string> callback) 通过www读取内容
		/// <summary>
		/// 通过www读取内容
		/// </summary>
		/// <param name="filePath"></param>
		/// <param name="callback"></param>
		public static IEnumerator ReadByWWW(string filePath, Action<string> callback)
		{
			if (Application.platform == RuntimePlatform.Android && filePath.Contains(UnityEngine.Application.streamingAssetsPath))
			{
				filePath = filePath.Replace(Application.streamingAssetsPath, string.Format("{0}{1}{2}", "jar:file://", Application.dataPath, "!/assets"));
			}
			var www = new WWW(filePath);
			// Suspends until the request finishes. The method must run as a coroutine, for example
			// through StartCoroutine, or nothing is loaded.
			yield return www;
			callback(www.text);
			// Disposed only after the callback has read the text.
			www.Dispose();
		}  
		#endregion

		#region unicode(string str) 转成unicode编码
		/// <summary>
		/// 转成unicode编码
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string unicode_0(string str)
		{
			string outStr = string.Empty;
			if (!string.IsNullOrEmpty(str))
			{
				for (int i = 0; i < str.Length; i++)
				{
					// Each UTF-16 code unit becomes "/u" plus lowercase hex with no padding. For
					// example, "A" gives "/u41" and "中" gives "/u4e2d". Empty or null input
					// returns an empty string.
					outStr += "/u" + ((int)str[i]).ToString("x");
				}
			}

			return outStr;
		}
		#endregion

		#region 还原字符串
		/// <summary>
		/// 还原字符串
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string unicode_1(string str)
		{
			string outStr = string.Empty;
			if (!string.IsNullOrEmpty(str))
			{
				// Removes every '/' and '\' and then splits on 'u'. So "/u41/u4e2d" becomes
				// "u41u4e2d", which splits into "", "41" and "4e2d". Element 0 holds any text
				// before the first 'u' and is skipped by the loop.
				string[] strlist = str.Replace("/", "").Replace("\\", "").Split('u');
				Debug.Log(strlist[0]);

				try
				{
					for (int i = 1; i < strlist.Length; i++)
					{
						//将unicode字符转为10进制整数，然后转为char中文字符  
						Debug.Log(strlist[i]);
						// Each piece is parsed as hexadecimal and cast to a char. An empty piece,
						// from "uu", throws FormatException.
						outStr += (char)int.Parse(strlist[i], System.Globalization.NumberStyles.HexNumber);
					}
				}
				catch (FormatException ex)
				{
					// On any bad piece, the whole result is replaced by the exception message
					// instead of a partial string.
					outStr = ex.Message;
				}
			}

			return outStr;
		}   
		#endregion

		#region CheckDirExist(string path) 检查文件路径是否存在
		/// <summary>
		/// 检查文件路径是否存在
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static bool CheckDirExist(string path)
		{
			return Directory.Exists(path);
		} 
		#endregion

		#region CheckFileExist(string path) 检查文件是否存在
		/// <summary>
		/// 检查文件是否存在
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static bool CheckFileExist(string path)
		{
			return File.Exists(path);
		} 
		#endregion

		#region GetDicFilesSize(string dicPath) 检查文件，
		/// <summary>
		/// 检查文件
		/// </summary>
		/// <param name="dicPath"></param>
		/// <returns></returns>
		public static double GetDicFilesSize(string dicPath)
		{
			// Searches subdirectories too and sums byte lengths as a double. Directory.GetFiles
			// throws if dicPath does not exist.
			string[] fileList = Directory.GetFiles(dicPath, "*.*", SearchOption.AllDirectories);
			double _size = 0;
			foreach (string file in fileList)
			{
				FileInfo _fileInfo = new FileInfo(file);
				_size = _size + _fileInfo.Length;
			}
			return _size;
		} 
		#endregion

		#region CheckFileSize(string path) 
		/// <summary>
		/// 检查文件大小
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static int CheckFileSize(string path)
		{
			if (CheckFileExist(path))
			{
				// Reads the whole file into memory to count its bytes. A missing file and an empty
				// file both give 0.
				return File.ReadAllBytes(path).Length;
			}
			return 0;
		} 
		#endregion

		#region CreateDic(string path) 创建文件夹
		/// <summary>
		/// 创建文件夹
		/// </summary>
		/// <param name="path">文件路径</param>
		public static void CreateDic(string path)
		{
			if (!CheckDirExist(path))
			{
				// Unlike CreateDirectory, this method tests the accumulated path, not the segment,
				// for emptiness. For "/a", the empty first segment leaves _path empty, which is
				// skipped, then becomes "/". The next step builds and creates "/a", so the path
				// stays absolute.
				string[] _fileList = path.Split('/');
				string _path = string.Empty;
				for (int i = 0; i < _fileList.Length; i++)
				{
					_path = string.Format("{0}{1}", _path, _fileList[i]);
					if (!_fileList[i].Contains(":") && !string.IsNullOrEmpty(_path))
					{
						if (isDirectoryExists(_path) == false)
						{
							System.IO.Directory.CreateDirectory(_path);
						}
					}
					_path = string.Format("{0}{1}", _path, "/");
				}
			}
		} 
		#endregion

		#region CreateFile(string path, string info) 创建文件并写入一行内容
		/// <summary>
		/// 创建文件并写入一行内容，overWrite为true时覆盖原有内容，否则追加
		/// </summary>
		/// <param name="path"></param>
		/// <param name="info"></param>
		public static void CreateFile(string path, string info, bool overWrite = false)
		{
			StreamWriter _streamWriter;
			FileInfo _fileInfo = new FileInfo(path);
			// A missing file is created with CreateText. An existing file is truncated when
			// overWrite is set and appended to otherwise.
			if (!_fileInfo.Exists)
			{
				_streamWriter = _fileInfo.CreateText();
			}
			else
			{
				if (overWrite)
				{
					// The StreamWriter constructor already truncates the file, and the empty Write
					// adds nothing.
					_streamWriter = new StreamWriter(path);
					_streamWriter.Write(string.Empty);
				}
				else
				{
					_streamWriter = _fileInfo.AppendText();
				}
			}
			// Adds info plus a newline, so each call adds exactly one line.
			_streamWriter.WriteLine(info);
			_streamWriter.Close();
			_streamWriter.Dispose();
		} 
		#endregion

		#region LoadFile(string path) 加载文件
		/// <summary>
		/// 加载文件
		/// </summary>
		/// <param name="path"></param>
		/// <returns>加载文件的内容,不存在则返回null</returns>
		public static string LoadFile(string path)
		{
			StreamReader _streamReader = null;
			try
			{
				// Any failure to open the file is logged and returns null.
				_streamReader = File.OpenText(path);
			}
			catch (System.Exception e)
			{
				LogHelper.LogError("LoadFile has exception:{0}", e.ToString());
				return null;
			}
			string _line;
			StringBuilder _stringBuilder = new StringBuilder();
			// Rebuilding line by line turns "\r\n" endings into '\n'.
			while ((_line = _streamReader.ReadLine()) != null)
			{
				_stringBuilder.Append(_line).Append('\n');
			}
			_streamReader.Close();
			_streamReader.Dispose();
			// Drops the final '\n'. For example, "a\r\nb\r\n" becomes "a\nb", and an empty file
			// gives an empty string.
			return _stringBuilder.Length > 0 ? _stringBuilder.ToString(0, _stringBuilder.Length - 1) : string.Empty;
		} 
		#endregion

		#region DeleteFile(string path) 删除文件
		/// <summary>
		/// 删除文件
		/// </summary>
		/// <param name="path"></param>
		public static void DeleteFile(string path)
		{
			if (CheckFileExist(path))
			{
				File.Delete(path);
			}
		} 
		#endregion

		#region  DeletaDic(string path) 删除路劲中的所有文件
		/// <summary>
		/// 删除路劲中的所有文件
		/// </summary>
		/// <param name="path"></param>
		public static void DeletaDic(string path)
		{
			DirectoryInfo _dirInfo = new DirectoryInfo(path);
			if (_dirInfo.Exists)
			{
				// The recursive delete removes all contents. A missing path is only logged.
				Directory.Delete(path, true);
			}
			else
			{
				LogHelper.Log("路径为空" + path);
			}
		} 
		#endregion

		#region CopyFromResourcesToFile(string savePath, string resPath, string suffix = ".txt") 将文件从资源路径中考到文件路径中
		/// <summary>
		/// 将文件从资源路径中考到文件路径中
		/// </summary>
		/// <param name="savePath"></param>
		/// <param name="resPath"></param>
		/// <param name="suffix"></param>
		/// <returns></returns>
		public static string CopyFromResourcesToFile(string savePath, string resPath, string suffix = ".txt")
		{
			// A copy already on disk wins over the Resources version and is read back through
			// LoadFile.
			if (isFileExists(savePath))
			{
				Debug.Log(savePath);
				return LoadFile(savePath);
			}
			TextAsset _textAsset = Resources.Load(resPath) as TextAsset;
			// resPath must load a TextAsset. Its text is saved with a trailing newline from
			// WriteLine, which LoadFile strips on later reads.
			CreateFile(savePath, _textAsset.text, true);
			return _textAsset.text;
		} 
		#endregion

		#region GetStreammingAssetsPath(string fileName) 获取StreammingAssets下的文件路径
		/// <summary>
		/// 获取StreammingAssets下的文件路径
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static string GetStreammingAssetsPath(string fileName)
		{
			// Joined with '/' onto the streaming assets root, the same prefix that ReadByWWW
			// rewrites on Android.
			return Application.streamingAssetsPath + "/" + fileName;
		} 
		#endregion
	}
}
