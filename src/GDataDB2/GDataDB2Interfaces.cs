/*
 * Interfaces for a database client that exposes document and spreadsheet services and creates or
 * opens databases by name; GetDatabase also takes a ref error string. Tables add, fetch, query and
 * page typed rows, and each row can update or delete itself.
 */
using System;
using System.Collections.Generic;
using Google.GData.Client;

namespace GDataDB2
{
	public interface IDatabaseClient2
	{
		IService DocumentService { get; }
		IService SpreadsheetService { get; }
		IDatabase CreateDatabase(string name);
		IDatabase GetDatabase(string name, ref string error);
	}

	public interface IRow<T>
	{
		T Element { get; set; }
		void Update();
		void Delete();
	}

	public interface ITable<T>
	{
		void Delete();
		IRow<T> Add(T e);
		IRow<T> Get(int rowNumber);
		IList<IRow<T>> FindAll();
		IList<IRow<T>> FindAll(int start, int count);
		IList<IRow<T>> Find(string query);
		IList<IRow<T>> FindStructured(string query);
		IList<IRow<T>> FindStructured(string query, int start, int count);
		IList<IRow<T>> Find(Query q);
		Uri GetFeedUrl();
	}
}
