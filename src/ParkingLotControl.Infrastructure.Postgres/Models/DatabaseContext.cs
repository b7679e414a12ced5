/*
 * Exposes one DbSet per table-backed entity and builds the model by handing each entity builder to
 * its matching configuration class, so table names, keys, constraints and relationships all come
 * from those classes.
 */
using Microsoft.EntityFrameworkCore;

namespace ParkingLotControl.Infrastructure.Postgres;

public class DatabaseContext : DbContext
{
    /// <summary>
    /// The configurations use Npgsql calls such as UseSerialColumn, so the options passed in must
    /// target PostgreSQL.
    /// </summary>
    public DatabaseContext(DbContextOptions<DatabaseContext> options) : base(options) { }

    public DbSet<AccountDto> Accounts { get; set; }
    public DbSet<ParkingLotDto> ParkingLots { get; set; }
    public DbSet<ParkingLotSchedulingDto> ParkingLotSchedulings { get; set; }
    public DbSet<DriverDto> Drivers { get; set; }
    public DbSet<PersonDto> People { get; set; }
    public DbSet<VehicleDto> Vehicles { get; set; }
    public DbSet<AccessDto> Access { get; set; }
    public DbSet<LastEntryAccessDto> LastEntryAccessDto { get; set; }
    public DbSet<WebhookDto> Webhooks { get; set; }
    /// <summary>
    /// A new entity needs both a DbSet and a Configure call here; without the call its mapping
    /// falls back to EF Core conventions.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        new AccountGroupingModel().Configure(modelBuilder.Entity<AccountDto>());
        new ParkingLotGroupingModel().Configure(modelBuilder.Entity<ParkingLotDto>());
        new ParkingLotSchedulingGroupingModel().Configure(modelBuilder.Entity<ParkingLotSchedulingDto>());
        new DriverGroupingModel().Configure(modelBuilder.Entity<DriverDto>());
        new VehicleGroupingModel().Configure(modelBuilder.Entity<VehicleDto>());
        new PersonGroupingModel().Configure(modelBuilder.Entity<PersonDto>());
        new AccessGroupingModels().Configure(modelBuilder.Entity<AccessDto>());
        new LastentryAccessGroupingModels().Configure(modelBuilder.Entity<LastEntryAccessDto>());
        new WebhookGroupingModel().Configure(modelBuilder.Entity<WebhookDto>());
    }
}
