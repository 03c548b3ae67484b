/*
 * Runs HiveQL text against either a HiveServer or a HiveServer2 endpoint through the Thrift
 * clients held by an HqlConnection. The constructor copies one of two things from the connection:
 * the HiveServer client, or the HiveServer2 client plus its session handle. Every execute method
 * then branches on the connection's m_server to pick the matching path. Server and Thrift
 * application errors are rethrown as HqlException, and an unknown-method error becomes a hint to
 * try the other server kind. ExecuteReader passes the client, or the HiveServer2 operation handle,
 * to an HqlDataReader, and ExecuteReaderAsync runs ExecuteReader on a thread-pool task.
 */
using System;
using System.Threading.Tasks;
namespace Syncfusion.ThriftHive.Base
{
    /// <summary>
    /// Base command class.
    /// </summary>
    public class HqlCommand
    {
        /// <summary>
        /// Set only for HiveServer connections, where the HiveServer2 fields below stay null; for
        /// HiveServer2 connections the reverse holds.
        /// </summary>
        private global::ThriftHive.Client m_client;
        internal TCLIService.Client Hiveserver2Client;
        private HqlConnection m_connnection;
        private string m_cmdQuery = string.Empty;
        /// <summary>
        /// Copied from the connection at construction, so for HiveServer2 the connection should
        /// already be open; a command built before Open keeps the value the connection had then,
        /// which is null if Open was never called.
        /// </summary>
        internal TSessionHandle m_sessHandle;

        /// <summary>
        /// Constructor with string param.
        /// </summary>
        /// <param name="cmdText">Query to execute.</param>
        /// <param name="connection">Connection object.</param>
        public HqlCommand(string cmdText, HqlConnection connection)
        {
            m_cmdQuery = cmdText;
            m_connnection = connection;
            if (connection.m_server == HiveServer.HiveServer)
                m_client = connection.m_client;
            else
            {
                Hiveserver2Client = connection.m_hiveserver2Client;
                m_sessHandle = connection.m_sessHandle;
            }
        }

        /// <summary>
        /// ExecuteNonQuery .
        /// </summary>
        public void ExecuteNonQuery()
        {
            // The HiveServer branch returns right after execute without reading any result or
            // status, so only a thrown exception reports failure.
            if (m_connnection.m_server == HiveServer.HiveServer)
            {
                try
                {
                    m_client.execute(m_cmdQuery);
                }
                catch (HiveServerException ex)
                {
                    throw new HqlException(ex.Message);
                }
                catch (Thrift.TApplicationException ex)
                {
                    // A server that does not recognise the 'execute' method is not a HiveServer,
                    // so the message suggests switching to HiveServer2.
                    if (ex.Message == "Invalid method name: 'execute'")
                        throw new HqlException("Could not execute the query in HiveServer, try using HiveServer2");
                    else
                        throw new HqlException(ex.Message);
                }
                return;
            }
            try
            {
                // This path opens its own session and replaces m_sessHandle; the connection's
                // handle is left unchanged. The session is closed once the statement has run.
                TOpenSessionReq openSessionReq = new TOpenSessionReq();
                TOpenSessionResp openSessionRes = Hiveserver2Client.OpenSession(openSessionReq);
                m_sessHandle = openSessionRes.SessionHandle;

                TExecuteStatementReq executeReq = new TExecuteStatementReq();
                executeReq.SessionHandle = m_sessHandle;
                executeReq.Statement = m_cmdQuery;

                TExecuteStatementResp response = Hiveserver2Client.ExecuteStatement(executeReq);
                TCloseSessionReq closeReq = new TCloseSessionReq();
                closeReq.SessionHandle = m_sessHandle;
                Hiveserver2Client.CloseSession(closeReq);
                // The status is checked only after CloseSession, so a statement that fails with
                // ERROR_STATUS still has its session closed before the HqlException is thrown.
                if (response.Status.StatusCode == TStatusCode.ERROR_STATUS)
                {
                    throw new HqlException(response.Status.ErrorMessage);
                }
            }
            catch (HiveServerException ex)
            {
                throw new HqlException(ex.Message);
            }
            catch (Thrift.TApplicationException ex)
            {
                if (ex.Message == "Invalid method name: 'execute'")
                    throw new HqlException("Could not execute the query in HiveServer2, try using HiveServer");
                else
                    throw new HqlException(ex.Message);
            }
        }

        /// <summary>
        /// async method ExecuteReaderAsync.
        /// </summary>
        public async Task<HqlDataReader> ExecuteReaderAsync()
        {
            // If ExecuteReader throws, SetResult is never reached, but the exception comes out of
            // the awaited Task.Run, so the caller sees it instead of waiting on tcs.
            TaskCompletionSource<HqlDataReader> tcs = new TaskCompletionSource<HqlDataReader>();
            await Task.Run(() =>
            {
                HqlDataReader dr = ExecuteReader();
                tcs.SetResult(dr);
            });
            return await tcs.Task;
        }

        /// <summary>
        /// ExecuteReader method.
        /// </summary>
        public HqlDataReader ExecuteReader()
        {
            HqlDataReader hqldr = null;
            if (m_connnection.m_server == HiveServer.HiveServer)
            {
                try
                {
                    m_client.execute(m_cmdQuery);
                }
                catch (HiveServerException ex)
                {
                    throw new HqlException(ex.Message);
                }
                catch (Thrift.TApplicationException ex)
                {
                    if (ex.Message == "Invalid method name: 'execute'")
                        throw new HqlException("Could not execute the query in HiveServer, try using HiveServer2");
                    else
                        throw new HqlException(ex.Message);
                }
                // The HiveServer execute call returns no handle, so the reader is given the same
                // client the query just ran on.
                hqldr = new HqlDataReader(m_client, m_connnection);
            }
            else
            {
                try
                {
                    TExecuteStatementReq executeReq = new TExecuteStatementReq();
                    // Unlike ExecuteNonQuery, this reuses the connection's session and does not
                    // close it, leaving it open for the operation the reader works with.
                    executeReq.SessionHandle = m_sessHandle;
                    executeReq.Statement = m_cmdQuery;

                    TExecuteStatementResp response = Hiveserver2Client.ExecuteStatement(executeReq);
                    if (response.Status.StatusCode == TStatusCode.ERROR_STATUS)
                    {
                        throw new HqlException(response.Status.ErrorMessage);
                    }
                    // The operation handle identifies this statement's result on the server; the
                    // reader receives it together with the same HiveServer2 client.
                    TOperationHandle opHandle = response.OperationHandle;
                    hqldr = new HqlDataReader(Hiveserver2Client, opHandle, m_connnection);
                }
                catch (HiveServerException ex)
                {
                    throw new HqlException(ex.Message);
                }
                catch (Thrift.TApplicationException ex)
                {
                    if (ex.Message == "Invalid method name: 'execute'")
                        throw new HqlException("Could not execute the query in HiveServer2, try using HiveServer");
                    else
                        throw new HqlException(ex.Message);
                }
            }
            return hqldr;
        }
    }
}
