using System.Data;
using Microsoft.EntityFrameworkCore;

namespace ParkingLotControl.Infrastructure.Postgres;

/// <summary>
/// Entrega aos repositórios o contexto do EF e a mesma conexão para os comandos Dapper,
/// para que ambos participem da transação aberta pelo contexto.
/// </summary>
public class DataBaseService
{
    /// <summary>
    /// GetDbConnection does not open or create a connection. It returns the one the context owns,
    /// so it must not be disposed separately.
    /// </summary>
    public DataBaseService(DatabaseContext dataBase)
    {
        DataBase = dataBase;
        DbConnection = dataBase.Database.GetDbConnection();
    }

    public DatabaseContext DataBase { get; }

    public IDbConnection DbConnection { get; }
}
