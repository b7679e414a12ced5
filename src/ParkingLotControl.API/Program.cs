/*
 * Composes and starts the web API. It registers MVC with Newtonsoft JSON, API versioning,
 * AutoMapper, the PostgreSQL DbContext, the application services and three hosted services. It
 * then applies pending EF migrations before mapping controllers and running.
 */
using Asp.Versioning;
using Microsoft.EntityFrameworkCore;
using ParkingLotControl.DI;
using ParkingLotControl.Hosting;
using ParkingLotControl.Infrastructure.Postgres;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllers().AddNewtonsoftJson();
builder.Services.AddApiVersioning(options => options.DefaultApiVersion = new ApiVersion(1, 0)).AddMvc();
// Scans the assembly that contains Program, which picks up profiles such as AccessMapProfile.
builder.Services.AddAutoMapper(typeof(Program));
builder.Services.AddDbContext<DatabaseContext>(options =>
  options.UseNpgsql(builder.Configuration.GetConnectionString("ParkingLotControl")));

builder.Services
  .AddServiceRepository()
  .AddServiceDomain()
  .AddServicesApi()
  .AddOthersServices();

builder.Services.AddHostedService<AccountAccessLockHosting>();
builder.Services.AddHostedService<EventExpirationHosting>();
builder.Services.AddHostedService<WebHookHosting>();

var app = builder.Build();

// The DbContext is scoped, so it is resolved from a temporary scope. If Migrate throws, the app
// stops before serving any request.
using (var scope = app.Services.CreateScope())
{
  scope.ServiceProvider.GetRequiredService<DatabaseContext>().Database.Migrate();
}

app.MapControllers();

app.Run();
